/*
 * Builds the sniper's mine-planting attack as one scripted action sequence. It locks input except
 * two spells, holds the character still in the attacking state and plays the tell and action
 * animations with sounds. It then waits briefly, drops the mine, and restores flip, animation
 * speed, idle state and input. ChangeMineDelay runs as a step inside that sequence and sets the
 * wait through the stored delay action. CancelAttack releases the mine sound and the input locks
 * when the attack is cut short.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using InputSystem2;
using SpriteSystem2;
using JalmeVik;

using cs.Blit;

namespace Brawler2D {
    class SniperMineAttack : BaseAttack {

        /// <summary>
        /// Kept as a field so ChangeMineDelay, which runs as a step of the sequence, can reach the
        /// same delay action that the sequence waits on.
        /// </summary>
        private DelayAction m_moddedDelay;

        public SniperMineAttack(PlayerClassObj_Sniper source, String name) : base(source, name) {
        }

        public override void InitializeLogic() {
            LogicSet.Begin(this.m_normalAttackLS);
            // All input is locked first and SpellA and SpellB are unlocked after, so those two
            // spells stay usable while planting.
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellA, false));
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellB, false));

            LogicSet.Add(new ChangePropertyAction(this.source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this.source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this.source, "AnimationSpeed", this.animSpeed));

            //Starting Animation;
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_prep_plant", this.m_source));
            LogicSet.Add(new PlayAnimationAction(this.source, "Spell3TellStart", "Spell3ActionEnd", false, false, false));
            LogicSet.Add(new PlayAnimationAction(this.source, "Spell3ActionStart", "Spell3ActionEnd", true, false, false));

            LogicSet.Add(new RunFunctionAction(this.source, "PlayMineSFX"));
            // This step is added before the delay action, so the counter is written before the
            // wait begins.
            LogicSet.Add(new RunFunctionAction(this, "ChangeMineDelay"));
            this.m_moddedDelay = new DelayAction(0.1f);
            LogicSet.Add(this.m_moddedDelay);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Sniper/Mine/sfx_char_sni_y_mine_prep_finish", this.m_source));
            // Stops the sound started by PlayMineSFX and lets it fade out rather than cutting it
            // off.
            LogicSet.Add(new RunFunctionAction(this.source, "StopMineSFX", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new RunFunctionAction(this.source, "DropMine"));//Drop Mine

            LogicSet.Add(new ChangePropertyAction(this.source, "LockFlip", false));
            // Undoes the animation speed change made before the animations.
            LogicSet.Add(new ChangePropertyAction(this.source, "AnimationSpeed", this.m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Idle));
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", false));
            LogicSet.End();
        }

        /// <summary>
        /// Writes 0.1 into the delay counter, the same value the action was created with.
        /// </summary>
        public void ChangeMineDelay() {
            float mod = 0.1f;
            if (this.source.HasEquippedEquipment(EquipmentType.SNP_BigBomb))
                mod *= 1.0f;
                
            this.m_moddedDelay.delayCounter = mod;
            

        }

        /// <summary>
        /// Stops the mine sound and clears every input lock before the base cancel runs.
        /// </summary>
        public override void CancelAttack() {
            (this.source as PlayerClassObj_Sniper).StopMineSFX(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            this.source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
        }
    }
}
