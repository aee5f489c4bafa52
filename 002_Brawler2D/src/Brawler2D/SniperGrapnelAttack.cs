/*
 * Scripts the sniper's grapnel attack as a fixed sequence of logic actions, with the ordering
 * living in the sequence itself. The player is locked in place with input frozen except SpellB and
 * aiming enabled, until the attack button is released. The grapnel is then fired, and the sequence
 * waits on the firedGrapnel check before restoring state and unlocking input. CancelAttack repeats
 * the cleanup directly for an interrupted attack.
 */
using System;
using JalmeVik;

namespace Brawler2D
{
    class SniperGrapnelAttack : BaseAttack
    {
        /// <summary>
        /// Button whose release ends aiming and fires the grapnel.
        /// </summary>
        PlayerAction m_attackAction;

        public SniperGrapnelAttack(PlayerClassObj_Sniper source, string name, PlayerAction attackAction)
            : base(source, name)
        {
            m_attackAction = attackAction;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            // Locking everything before unlocking SpellB leaves SpellB as the only usable input;
            // in the reverse order the global lock would relock it.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new object[] { true }));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.SpellB, false }));

            LogicSet.Add(new RunFunctionAction(source, "ResetJoystickDirection", new object[] { }));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));

            LogicSet.Add(new ChangePropertyAction(source, "isGrapnelAiming", true));
            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", true));
            LogicSet.Add(new RunFunctionAction(source, "SetSniperGrapnelColour", new object[] { }));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Sniper/Grapnel/sfx_char_sni_a_grapnel_aim", source, false, false));
            LogicSet.Add(new PlayAnimationAction(source, "Spell2TellStart", "Spell2TellStart", true, false, false));
            // Aiming lasts until this release check on m_attackAction passes; only then do the
            // following steps turn aiming off and fire.
            LogicSet.Add(new CheckButtonReleasedAction(source.player, m_attackAction));

            LogicSet.Add(new ChangePropertyAction(source, "isGrapnelAiming", false));
            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", false));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));

            LogicSet.Add(new RunFunctionAction(source, "FireGrapnel", new object[] { }));
            LogicSet.Add(new PlayAnimationAction(source, "Spell2TellStart", "Spell2TellEnd", true, false, false));
            // Convert.ToSingle(false) gives 0f, the value firedGrapnel is compared against here.
            LogicSet.Add(new PropertyValueReachedAction(source, "firedGrapnel", Convert.ToSingle(false)));
            
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            // Restores the speed held in m_sourceAnimationSpeed, not the animSpeed applied at the
            // start.
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));

            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new object[] { false }));
            LogicSet.End();
        }

        public override void CancelAttack()
        {
            // Undoes the input lock and aiming flags set by the logic set, since an interrupted
            // sequence never reaches its own cleanup steps.
            source.player.inputMap.SetAllLocks(false);
            (source as PlayerClassObj_Sniper).isGrapnelAiming = false;
            (source as PlayerClassObj_Sniper).StopGrapnel();
            source.enableMouseAiming = false;
            base.CancelAttack();
        }
    }
}
