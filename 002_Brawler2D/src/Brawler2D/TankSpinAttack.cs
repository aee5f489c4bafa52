/*
 * Builds the tank's spin attack, a combo melee move named Shield_SpinAttack. Its normal and fast
 * sequences run identical steps, apart from setting LockFlip and State in swapped order, so a
 * chained spin plays in full. Each sequence pushes toward the closest enemy, plays the spin sound,
 * then splits the animation in two so CreateSpinExplosion fires between frames
 * Attack4TellStartOld+2 and +3. The explosion is a translucent circular projectile at the tank's
 * position, carrying the tank's damage, stun and knockdown values and this attack's aggro raise.
 */
using JalmeVik;
using FMOD.Studio;

namespace Brawler2D
{
    public class TankSpinAttack : BaseAttack
	{
        public override bool isComboAttack { get { return true; } }
        
        public TankSpinAttack(PlayerClassObj source) : base(source, "Shield_SpinAttack")
        {
            isMeleeAttack = true;
        }

        public override void InitializeLogic()
		{
            LogicSet.Begin(m_normalAttackLS);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"), SequenceType.Serial);
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Tank/Shield/Attacks/sfx_char_tank_x_attack_3_spin", source, false, false), SequenceType.Serial);
                // The first half stops two frames past Attack4TellStartOld. The explosion spawns
                // there, and the second half resumes one frame later, so no frame repeats.
                LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Attack4TellStart"), source.GetFrameFromLabel("Attack4TellStartOld") + 2), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "CreateSpinExplosion"), SequenceType.Serial);
                LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Attack4TellStartOld") + 3, source.GetFrameFromLabel("Attack4ExitEnd")), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            LogicSet.End();

            LogicSet.Begin(m_fastAttackLS);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"), SequenceType.Serial);
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Tank/Shield/Attacks/sfx_char_tank_x_attack_3_spin", source, false, false), SequenceType.Serial);
                LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Attack4TellStart"), source.GetFrameFromLabel("Attack4TellStartOld") + 2), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "CreateSpinExplosion"), SequenceType.Serial);
                LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Attack4TellStartOld") + 3, source.GetFrameFromLabel("Attack4ExitEnd")), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);                
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            LogicSet.End();
        }

        public void CreateSpinExplosion()
        {
            ProjectileData data = new ProjectileData();
            data.Scale = new Microsoft.Xna.Framework.Vector2(2f, 2f);
            data.SpriteName = "Projectile_CircularImpact_Explosion";
            // The lifespan is effectively unbounded; destroyOnAnimationEnd is what ends the
            // explosion once its one-shot animation finishes.
            data.Lifespan = 9999.9f;                                   
            data.Damage = source.damage;
            // aggroRaise comes from this attack, while damage, stun and knockdown come from the
            // tank.
            data.aggroRaise = this.aggroRaise;
            data.stunStr = source.stunStr;
            data.knockdownStr = source.knockdownStr;
            data.destroyOnAnimationEnd = true;
            ProjectileObj m_explosion = source.Game.ProjectileManager.FireProjectile(data, source, false, null);
            // Drawn a tiny step above the tank's layer, with lockLayer set so that value is kept.
            m_explosion.Layer = source.Layer + 0.0001f;
            m_explosion.lockLayer = true;
            m_explosion.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            // Placed at the tank's position at the moment of the spin.
            m_explosion.Position = new Microsoft.Xna.Framework.Vector2(source.X, source.Y);
            m_explosion.PlayAnimation(false);
            m_explosion.AnimationSpeed = 1f / 60f;
            m_explosion.Opacity = 0.4f;
            // Overrides the 2x scale from data with 3.5x on the spawned object.
            m_explosion.Scale = new Microsoft.Xna.Framework.Vector2(3.5f, 3.5f);
            m_explosion.CollisionID = 2;
            m_explosion.masteryEquipSlot = EquipmentSlotType.ButtonX;
        }
    }
}
