/*
 * Makes the player pet a pet object. The action sequence locks movement and four actions, plays
 * the use animation, calls Pet, waits 2 and plays the use animation backwards before unlocking.
 * petObj must be assigned before the sequence reaches Pet, and CancelAttack stops the petting and
 * releases input.
 */
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class GenericPetAttack : BaseAttack
    {
        private IPettableObj m_petObj;

        /// <summary>
        /// Assigned from outside. When it is null, Pet does nothing, but the sequence still plays
        /// its animations and the 2 delay.
        /// </summary>
        public IPettableObj petObj
        {
            get { return m_petObj; }
            set { m_petObj = value; }
        }

        public GenericPetAttack(PlayerClassObj source, string name) : base(source, name)
        {
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetMovementLocks", true));
            // Locks are set one by one for SpecialR, SpellY, SpellB and Attack, and each is
            // released individually at the end of the sequence.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock",PlayerAction.SpecialR ,true));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock",PlayerAction.SpellY ,true));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock",PlayerAction.SpellB ,true));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock",PlayerAction.Attack ,true));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(source, "UseStart","UseEnd",false,false,false));

            LogicSet.Add(new RunFunctionAction(this, "Pet"));
            LogicSet.Add(new DelayAction(2f));

            // Plays the labels in reverse, from UseEnd back to UseStart.
            LogicSet.Add(new PlayAnimationAction(source, "UseEnd", "UseStart",false,false,false));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetMovementLocks", false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellY, false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpecialR, false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellB, false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.Attack, false));
            LogicSet.End();
        }

        public void Pet()
        {
            if (m_petObj != null)
            {
                // Default facing is source unflipped and pet heading -1, and if the pet stands
                // left of the source both turn around. With the pet at X 100 and the source at X
                // 200, the pet gets heading 1 and the source is flipped horizontally.
                source.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
                m_petObj.HeadingX = -1;
                if (m_petObj.X < source.X)
                {
                    m_petObj.HeadingX = 1;
                    source.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                }
                petObj.Pet();
            }

        }
        
        public override void CancelAttack()//called if player switches levels mid petting
        {
            if (m_petObj != null)
            {
                m_petObj.StopPetting();
            }

            // Releases every lock, not only the ones this sequence set.
            source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
        }

    }
}
