/*
 * Defines a fighter's ground-strike attack as a scripted logic sequence: input is locked, the
 * fighter is stopped and set to attacking, a tell animation plays, and partway through the attack
 * animation a short-lived spark projectile is fired. After the rest of the animation, input is
 * unlocked, the animation speed is restored and the fighter returns to idle. CancelAttack releases
 * the input lock itself before deferring to the base cancel.
 */
using Microsoft.Xna.Framework;
using JalmeVik;
using static BlitNet;

namespace Brawler2D
{
    public class FighterGroundStrike : BaseAttack
    {
        public FighterGroundStrike(PlayerClassObj source, string name)
            : base(source, name)
        {
        }
        public override void InitializeLogic()
        {
            // Steps run in the order added, and the input lock set first is released only by the
            // step near the end or by CancelAttack, so any new early exit must unlock input too.
            LogicSet.Begin(m_normalAttackLS);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new PlayAnimationAction(source, "Spell3TellStart", "Spell3TellEnd", false, false, false));
            LogicSet.Add(new DelayAction(0f));
            // Plays only the frames from the attack start label to two past it, so the projectile
            // spawns at that point; the remaining frames from start+3 play afterwards.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell3AttackStart"), source.GetFrameFromLabel("Spell3AttackStart") + 2, false, false, false));
            // StrikeGround is invoked by name, so renaming that method requires updating this
            // string.
            LogicSet.Add(new RunFunctionAction(this, "StrikeGround"));
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell3AttackStart")+3, source.GetFrameFromLabel("Spell3AttackEnd"), false, false, false));
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", false));
            // Restores the speed held in m_sourceAnimationSpeed, undoing the animSpeed applied
            // before the tell.
            LogicSet.Add(new ChangePropertyAction(this.source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.End();
        }
        public override void CancelAttack()
        {
            // Unlocks input directly, since the sequence's own unlock step comes only after the
            // strike animation has played.
            source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
        }
        public void StrikeGround()
        {
            ProjectileData projectileData;
            projectileData = new ProjectileData();
            // Damage scales the fighter's base damage; for example, base 20 with damageMod 1.5
            // gives 30.
            projectileData.Damage = source.baseDamage * damageMod;
            projectileData.Lifespan = 0.3f;
            projectileData.Scale = new Vector2(3f, 3f);
            projectileData.SourceAnchor = new Vector2(70f, 20);
            projectileData.Speed = new Vector2(1050f, 1050f);
            projectileData.SpriteName = "PlayerHammer_FireSpark";
            projectileData.aggroRaise = source.aggroRaise;
            projectileData.stunStr = source.stunStr;
            projectileData.knockdownStr = source.stunStr;
            projectileData.canStun = true;
            ProjectileObj projectileObj = source.Game.ProjectileManager.FireProjectile(projectileData, source, false);
            // Places the projectile a hair above the fighter's layer.
            projectileObj.Layer = source.Layer + 0.001f;
        }

    }
}
