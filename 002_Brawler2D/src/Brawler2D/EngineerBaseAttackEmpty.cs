/*
 * Builds the engineer's "empty" attack as one serial logic sequence. The sequence locks every
 * input except SpellA and Attack, stops the character in the Attacking state and shows floating
 * "EMPTY" text. It then plays Attack1Start for a quarter second before restoring animation speed,
 * idle state, flipping and input. CancelAttack releases the input locks itself before handing off
 * to the base cancel.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tweener;

namespace Brawler2D
{
    class EngineerBaseAttackEmpty : BaseAttack
    {
        public EngineerBaseAttackEmpty(PlayerClassObj_Engineer source, string name)
            : base(source, name)
        {
            return;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            // After every action is locked, SpellA and Attack are released again, so the player
            // can still trigger those two while the sequence runs.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellA, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.Attack, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.Serial);
            // This speed is temporary, and the stored m_sourceAnimationSpeed is put back once the
            // delay ends.
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DisplayEmptyText"), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(source, "Attack1Start", "Attack1Start", true, false, false), SequenceType.Serial);
            // This quarter-second delay is the whole active length of the attack before each
            // change is undone in order.
            LogicSet.Add(new DelayAction(0.25f), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false), SequenceType.Serial);
            LogicSet.End();
            return;
        }

        // Cancel attack and reset initial state
        public override void CancelAttack()
        {
            // Input is unlocked here so that a sequence cut short does not leave the player's
            // controls locked.
            source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
            return;
        }

        public void DisplayEmptyText()
        {
            // The text starts 50 units above the character and drifts 100 units further up over
            // one second.
            BrawlerTextObj text = source.Game.TextManager.DrawText(new Vector2(source.X, source.Y - 50), "EMPTY", 0.25f, 1.0f);
            text.ChangeFont("Banger35");
            text.FontSize = 8.0f;
            text.TextureColor = Color.White;
            // +ve Y is DOWN
            Tween.By(text, 1.0f, Tween.EaseNone, "Y", -100.0f);
            return;
        }
    }
}
