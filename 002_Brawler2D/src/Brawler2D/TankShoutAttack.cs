using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// The Tank's shout (spell B): he stands and roars, and a shockwave around him hits every enemy in reach (the first
    /// five hits of each shout regenerate his shield, see EnemyObj). Larger with the Shout Scale skill and the large
    /// shout, freezing enemies with the freeze shout, making him invincible for a while with the invulnerable shout.
    /// Its cooldown starts when it ends.
    /// </summary>
    public class TankShoutAttack : BaseAttack
    {
        private const float SHOCKWAVE_SCALE = 3.5f;
        private const float LARGE_SHOUT_SCALE_MOD = 1.5f;
        private const float FREEZE_DURATION = 3f;
        private const float INVULN_DURATION = 2.5f;

        public TankShoutAttack(PlayerClassObj_Tank source, string name)
            : base(source, name)
        {
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(source, "disableBCDCounter", true));
            LogicSet.Add(new ChangePropertyAction(source, "shoutRegenCount", 0));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new PlayAnimationAction(source, "Spell3TellStart", "Spell3TellEnd"));
            LogicSet.Add(new RunFunctionAction(source, "PlayVocals", "event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_effort_big", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Tank/Shield/Shout/sfx_char_tank_b_shout", source, false, false));
            LogicSet.Add(new RunFunctionAction(this, "CreateShockwave"));
            LogicSet.Add(new PlayAnimationAction(source, "Spell3ActionStart", "Spell3ExitEnd"));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "disableBCDCounter", false));
            LogicSet.Add(new RunFunctionAction(source, "StartSpellBCounter"));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.End();
        }

        public void CreateShockwave()
        {
            float scale = SHOCKWAVE_SCALE * (1 + source.player.GetSkillAmount(SkillType.Tank_Shout_Scale));
            if (source.HasEquippedEquipment(EquipmentType.TNK_LargeShout))
            {
                scale *= LARGE_SHOUT_SCALE_MOD;
            }

            ProjectileData data = new ProjectileData();
            data.SpriteName = "Projectile_CircularImpact_Explosion";
            data.Scale = new Vector2(scale);
            data.Lifespan = 9999.9f;
            data.Damage = source.damage;
            data.aggroRaise = aggroRaise;
            data.stunStr = stunStrength;
            data.knockdownStr = knockdownStrength;
            data.canStun = true;
            data.destroyOnAnimationEnd = true;

            ProjectileObj shockwave = source.Game.ProjectileManager.FireProjectile(data, source, false, null);
            shockwave.Layer = source.Layer + 0.0001f;
            shockwave.lockLayer = true;
            shockwave.Flip = SpriteEffects.None;
            shockwave.Position = source.Position;
            shockwave.AnimationSpeed = 1f / 60f;
            shockwave.PlayAnimation(false);
            shockwave.masteryEquipSlot = EquipmentSlotType.ButtonB;
            shockwave.CollisionID = 2;

            if (source.HasEquippedEquipment(EquipmentType.TNK_FreezeShout))
            {
                shockwave.givenStatusEffect = StatusEffect.Stop;
                shockwave.givenStatusEffectDuration = FREEZE_DURATION;
            }

            if (source.HasEquippedEquipment(EquipmentType.TNK_InvulnShout))
            {
                source.SetInvincible(INVULN_DURATION, true);
            }
        }

        public override void CancelAttack()
        {
            source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
        }
    }
}
