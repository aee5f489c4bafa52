/*
 * Implements a leap that lands with a shockwave. The action sequence locks all player input, plays
 * the tell animation and an effort vocal, and calls JumpAttack to spawn a ground-level shockwave
 * projectile sized by the leap radius skill. It then plays the attack-to-exit animation and
 * unlocks input. Equipment can raise how far enemies are pushed, and CancelAttack releases the
 * input lock if the sequence is cut short.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class FighterPullLeapAttack : BaseAttack
    {
        private PlayerAction m_playerAction;

        /// <summary>
        /// With FTR_PullLeap equipped, the base push amount is multiplied by 7 and truncated to
        /// int, so 10 becomes 70. With no source or without that equipment, the base value is
        /// returned unchanged.
        /// </summary>
        public override int pushEnemyAmount
        {
            get
            {
                if (source != null)
                    if (source.HasEquippedEquipment(EquipmentType.FTR_PullLeap))
                        return (int)(base.pushEnemyAmount * 7f);
                return base.pushEnemyAmount;
            }
        }

        public FighterPullLeapAttack(PlayerClassObj source, string name, PlayerAction playerAction) : base(source, name)
        {
            m_playerAction = playerAction;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);

            // Every input stays locked for the whole leap and is released near the end of the
            // sequence. CancelAttack repeats that release so an interrupted leap doesn't leave the
            // player stuck.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true));//"jump" animation
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));

            LogicSet.Add(new PlayAnimationAction(source, "Spell1TellStart", "Spell1TellEnd", false, false, false));
            LogicSet.Add(new RunFunctionAction(source, "PlayVocals", "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", false));
            LogicSet.Add(new RunFunctionAction(this, "JumpAttack"));//jump animation and land animation
            LogicSet.Add(new PlayAnimationAction(source, "Spell1AttackStart", "Spell1ExitEnd", false, false, false));

            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));

            LogicSet.End();
        }

        public void JumpAttack()//jump that affects nearby enemies upon landing
        {
            source.PlayAnimation("Spell1AttackStart", "Spell1AttackStart", false, false);
            // Radius factor is (1 + skill amount) × 2, so no points gives 2 and a skill amount of
            // 0.5 gives 3.
            float radiusMod = 1+source.player.GetSkillAmount(SkillType.Fight_Leap_Radius);
            radiusMod *= 2f;//extra modifier for now
            // Height is divided by a further 2.65, so the isometric ellipse is wider than tall.
            // With factor 2, X is twice FIGHTER_JUMPATTACK_RADIUS.X and Y is about 0.75 of its Y.
            // The very long lifespan leaves removal to destroyOnAnimationEnd.
            ProjectileData data = new ProjectileData
            {
                Scale = new Vector2(PlayerEV.FIGHTER_JUMPATTACK_RADIUS.X * radiusMod, PlayerEV.FIGHTER_JUMPATTACK_RADIUS.Y * radiusMod / 2.65f),//Iso scales are different
                SpriteName = "Projectile_GiantBrute_ShockwaveLarge",
                Lifespan = 9999.9f,
                Damage = source.damage,
                aggroRaise = aggroRaise,
                stunStr = 9,
                knockdownStr = source.knockdownStr,
                destroyOnAnimationEnd = true,
                canStun = true,
            };

            ProjectileObj justJumpedProjectile = source.Game.ProjectileManager.FireProjectile(data, source, false, null);
            justJumpedProjectile.Layer = 0;
            justJumpedProjectile.lockLayer = true;//lock layer otherwise it won't be displayed. problem with isometric hmaps 
            justJumpedProjectile.Flip = SpriteEffects.None;
            justJumpedProjectile.applyTransparency = true;
            // Placed at the source's X and 5 units above the bottom of its bounds, near its feet.
            justJumpedProjectile.Position = new Vector2(source.X, source.AbsBounds.Bottom-5);
            justJumpedProjectile.PlayAnimation("AttackLoopEnd", "AttackLoopStart", false, false);
            justJumpedProjectile.knockdownDistanceMod = -1.75f;
            justJumpedProjectile.knockdownSpeedMod = 0.2f;
            justJumpedProjectile.CollisionID = 2;//just a placeholder
            justJumpedProjectile.AnimationSpeed = 0.05f;
            justJumpedProjectile.canHitDowned = true;
            justJumpedProjectile.canStun = true;

            ArenaScreen screen = source.Game.ScreenManager.arenaScreen;
            // Each link is null-checked, and without an arena screen or a zone the dry landing
            // sound plays.
            if (screen != null && screen.currentGlobalZone != null && screen.currentGlobalZone.groundIsWater)
            {
                source.RunWaterSplashEffect();
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_land_wet", source, false, false);
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_land", source, false, false);
            }
          
            float shredValue = source.player.GetSkillAmount(SkillType.Fight_Leap_Shred);
            // Armor shred is added only when the skill has points, and its duration equals the
            // skill amount.
            if (shredValue > 0)
            {
                justJumpedProjectile.givenStatusEffect = StatusEffect.ArmorShred;
                justJumpedProjectile.givenStatusEffectDuration = shredValue;
            }
        }

        /// <summary>
        /// Besides releasing the input lock, turns mouse aiming off and sets target sprite distance
        /// to 0 before the base cancel.
        /// </summary>
        public override void CancelAttack()
        {
            //only called if the player quits the level mid jump
            source.player.inputMap.SetAllLocks(false);
            source.enableMouseAiming = false;
            source.targetSpriteDistance = 0;
            base.CancelAttack();
        }
    }
}
