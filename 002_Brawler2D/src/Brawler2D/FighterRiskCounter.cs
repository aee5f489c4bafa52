/*
 * Runs a counter stance. The action sequence locks every input except movement and marks the
 * source as counter-attacking and unable to be stunned. It plays the block, lightning and dash
 * effects, silences the source and sets it moving at full speed. It then waits until
 * counterAttackComplete turns true before playing the strike exit and restoring everything.
 * CancelAttack clears the same flags when the sequence is abandoned.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using JalmeVik;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    public class FighterRiskCounter : BaseAttack
    {
        public FighterRiskCounter(PlayerClassObj source, string name) : base(source, name)
        {
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);

            // All locks go on and the movement locks then come off again, so this order leaves
            // only movement usable during the counter.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetMovementLocks", false));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "isCounterAttacking", true));
            LogicSet.Add(new ChangePropertyAction(source, "canBeStunned", false));
            // Set to false here because the wait further down holds the sequence until it becomes
            // true.
            LogicSet.Add(new ChangePropertyAction(source, "counterAttackComplete", false));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_impact", source, false, false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_dash", source, false, false));
            LogicSet.Add(new PlayAnimationAction(source, "CounterBlockStart", "CounterBlockEnd", false, false, false));
            LogicSet.Add(new DelayAction(0.15f));
            LogicSet.Add(new RunFunctionAction(this, "PlayLightning"));
            LogicSet.Add(new RunFunctionAction(this, "DashEffect"));
            // Applies Silence to the source itself with duration 4.
            LogicSet.Add(new RunFunctionAction(source, "ApplyStatusEffect", source, StatusEffect.Silence, 4f, true));
            // Copies the value of source.Speed into CurrentSpeed, starting the dash movement after
            // CurrentSpeed was zeroed above.
            LogicSet.Add(new ChangePropertyByRefAction(source, "CurrentSpeed", source, "Speed"));

            LogicSet.Add(new PlayAnimationAction(source, "CounterStrikeStart", "CounterStrikeStart", true, false, false));
            // Blocks until counterAttackComplete reaches true, which Convert.ToSingle turns into
            // 1. Nothing in this sequence sets it, so the counter holds in the strike until it is
            // set.
            LogicSet.Add(new PropertyValueReachedAction(source, "counterAttackComplete", Convert.ToSingle(true)));//moving through counter strike
            LogicSet.Add(new PlayAnimationAction(source, "CounterStrikeStart", "CounterExitEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(source, "isCounterAttacking", false));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "canBeStunned", true));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(source, "StandStart", "StandEnd", true, false, false));
            LogicSet.End();

        }

        public void DashEffect()
        {
            BrawlerSpriteObj dashEffect = source.Game.SpriteManager.GetLayeredSprite("Dash_Effect");
            dashEffect.PlayAnimation(false, false);
            // Drawn at the source's shadow position with the source's flip, so the effect sits on
            // the ground and faces the same way as the source.
            dashEffect.Position = source.shadowPosition;
            dashEffect.AnimationSpeed = 0.05f;
            dashEffect.Flip = source.Flip;
            dashEffect.Scale = new Vector2(2);
        }

        public void PlayLightning()//creates the lightning strikes that surrounds the fighter
        {
            // Centered on the source's position on layer 1, at double scale.
            SpriteObj lightning = source.Game.SpriteManager.GetLayeredSprite("PlayerHammer_Lightning");
            lightning.Scale = new Vector2(2, 2);
            lightning.Position = source.Position;
            lightning.AnimationSpeed = 0.1f;
            lightning.PlayAnimation(false, false);
            lightning.Layer = 1;
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_lightning", source, false, false);
        }

        public override void CancelAttack()
        {
            source.canBeStunned = true;
            source.player.inputMap.SetAllLocks(false);
            (source as PlayerClassObj_Fighter).isCounterAttacking = false;
            (source as PlayerClassObj_Fighter).counterAttackComplete = false;
            base.CancelAttack();
        }

    }
}
