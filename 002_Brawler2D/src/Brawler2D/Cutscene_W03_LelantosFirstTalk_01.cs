/*
 * Stages a scripted camp cutscene at sunrise. The constructor picks the lighting, level and sound
 * events, and Initialize poses the party. Initialize then queues a timed action list in
 * m_cutsceneLS: the sniper wakes, the fighter swings four times, and the camera pans to the radio
 * while the engineer and radio animate. BeginCutscene then loads the dialogue and shows it. The
 * list waits for the dialogue to finish before calling EndCutscene. Each FighterSwing schedules
 * TankBlock 0.1 seconds later, so every swing is answered by a block sound and effect.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Ease = Tweener.Ease;
using cs.Blit;

namespace Brawler2D
{
    class Cutscene_W03_LelantosFirstTalk_01 : CutsceneCampScreen
    {
        public Cutscene_W03_LelantosFirstTalk_01(GameController game)
            : base(game)
        {
            this.hasGlobalFade = true;
            this.timeOfDay = TimeOfDay.Sunrise;
            this.levelXMLOverride = "Camp_W03";
            this.m_ambienceEventName = "event:/SFX/Environments/Desert/sfx_env_desert_night";
            // The campfire prop's sound event is set to a fan sound rather than a fire sound.
            this.m_campFireEventName = "event:/SFX/Props/Fan/sfx_prop_fan";
        }

        public override void Initialize()
        {
            // Runs first so the campfire settings below are applied on top of the base setup.
            base.Initialize();
            // The prop gets 1f / 30f, while PositionPlayers gives each party member 1f / 15f, so
            // the prop's value is half theirs.
            this.m_campFire.AnimationSpeed = 1f / 30f;

            this.m_campFire.hasShadow = true;
            this.m_campFire.shadowWidth = 60;
            this.m_campFire.shadowYOffset = 8;

            // The text is only stored here; it appears when the first queued action calls
            // StartIntroText.
            this.SetIntroText("LOC_ID_CUTSCENE_SETUP_EARLY_MORNING");
            this.PositionPlayers();

            // Actions run in the order added, and each DelayAction holds back everything after it.
            // Counting only the delays, the first FighterSwing comes 0.5 + 0.25 + 2 = 2.75 seconds
            // after the sniper's first animation, and the second comes 2 seconds later.
            LogicSet.Begin(this.m_cutsceneLS);
            {
                LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));
                // The first call plays only the SleepOpenStart frame. After the half-second pause,
                // the range from SleepOpenStart to SleepCloseEnd plays.
                LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepOpenStart"));
                LogicSet.Add(new DelayAction(0.5f));
                LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepCloseEnd"));
                LogicSet.Add(new DelayAction(0.25f));
                LogicSet.Add(new DelayAction(2));
                LogicSet.Add(new RunFunctionAction(this, "FighterSwing"));
                LogicSet.Add(new DelayAction(2));
                LogicSet.Add(new RunFunctionAction(this, "FighterSwing"));
                // Moves the camera over 1.5 seconds to the radio's position, raised 25 units so
                // the radio sits a little below centre.
                LogicSet.Add(new TweenPropertyAction(this.Camera, 1.5f, new Easing(Ease.Quad.EaseInOut), true, "X", this.m_radio.X, "Y", this.m_radio.Y - 25f));
                LogicSet.Add(new DelayAction(0.25f));
                LogicSet.Add(new RunFunctionAction(this, "EngineerFlavour"));
                LogicSet.Add(new DelayAction(0.45f));
                LogicSet.Add(new RunFunctionAction(this, "FighterSwing"));
                LogicSet.Add(new DelayAction(0.35f));
                LogicSet.Add(new RunFunctionAction(this, "AnimateRadio"));
                LogicSet.Add(new DelayAction(1));
                LogicSet.Add(new RunFunctionAction(this, "FighterSwing"));
                LogicSet.Add(new DelayAction(1));
                // BeginCutscene loads every line and opens the dialogue screen. The check that
                // follows holds the list until the player finishes the dialogue, and only then
                // does EndCutscene run.
                LogicSet.Add(new RunFunctionAction(this, "BeginCutscene"));

                LogicSet.Add(new CheckDialogueCompleteAction(this.Game));
                LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            }
            LogicSet.End();
        }

        /// <summary>
        /// Places the tank relative to the fighter after the fighter moves. For a fighter starting
        /// at (x, y), the fighter ends at (x, y - 80) and the tank at (x + 100, y - 75), mirrored
        /// so the two face opposite ways.
        /// </summary>
        public void PositionPlayers()
        {
            this.m_fighter.Y -= 80;
            this.m_tank.PlayAnimation("StandShieldStart", "StandShieldEnd", true);
            this.m_tank.Flip = SpriteEffects.FlipHorizontally;
            // Must come after the fighter's Y change above, or the tank would sit 80 units lower
            // than the fighter.
            this.m_tank.Position = this.m_fighter.Position;
            this.m_tank.X += 100;
            this.m_tank.Y += 5;

            this.m_fighter.Flip = SpriteEffects.None;
            this.m_fighter.PlayAnimation("StandStart", "StandEnd", true);

            
            this.m_engineer.PlayAnimation("StandStart", "StandEnd", true);
            // Offsets the engineer from wherever the base setup placed it, 150 left and 50 up.
            this.m_engineer.Position += new Vector2(-150f, -50f);
            this.m_engineer.Flip = SpriteEffects.FlipHorizontally;
            
            this.m_fighter.AnimationSpeed = 1f / 15f;
            this.m_tank.AnimationSpeed = 1f / 15f;
            this.m_engineer.AnimationSpeed = 1f / 15f;

            this.m_fighter.hasShadow = true;
            this.m_tank.hasShadow = true;
            this.m_engineer.hasShadow = true;

            this.m_fighter.shadowYOffset = 32;
            this.m_tank.shadowYOffset = 28;
            this.m_engineer.shadowYOffset = 28;

            this.m_fighter.shadowWidth = 50;
            this.m_tank.shadowWidth = 50;
            this.m_engineer.shadowWidth = 50;
        }

        public void EngineerFlavour()
        {
            // Plays the ReadyStart to ReadyEnd range once, then calls PlayAnimation on the
            // engineer by name with the loop arguments. The engineer is left cycling
            // ReadyLoopStart to ReadyLoopEnd.
            this.m_engineer.PlayAnimationThenFunction("ReadyStart", "ReadyEnd", this.m_engineer, "PlayAnimation", new object[] { "ReadyLoopStart", "ReadyLoopEnd", true, false });
        }

        public void FighterSwing()
        {
            // After the attack range finishes, PlayAnimation is invoked by name to return the
            // fighter to the looping stand animation. The hammer and effort sounds start with the
            // swing, and the block follows 0.1 seconds later.
            this.m_fighter.PlayAnimationThenFunction("Attack1Start", "Attack1End", this.m_fighter, "PlayAnimation", new object[] { "StandStart", "StandEnd", true, false });
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_x_attack_1", this.m_fighter, false, false);
            GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", this.m_fighter, false, false);
            Tween.RunFunction(0.1f, this, "TankBlock");
        }

        public void TankBlock()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block", this.m_tank, false, false);
            // The sprite name is built from "Effect_Block" plus a number from RandomInt(1, 2), so
            // the block effect varies between swings.
            BrawlerSpriteObj layeredSprite = this.Game.SpriteManager.GetLayeredSprite("Effect_Block" + RNG.get(728).RandomInt(1, 2));
            
            // Because the tank stands 100 units right of the fighter, the effect appears 80 units
            // right of the fighter, between the two.
            layeredSprite.Position = this.m_tank.Position - new Vector2(20f, 0.0f);
            // Raises the effect 0.001 above the tank's layer so it draws over the tank, and
            // lockLayer is set so that layer is kept.
            layeredSprite.Layer = this.m_tank.Layer + 1f / 1000f;
            layeredSprite.lockLayer = true;
            layeredSprite.AnimationSpeed = 1f / 30f;
            layeredSprite.Scale = new Vector2(2f, 2f);
            layeredSprite.PlayAnimation(false, false);
        }

        public void BeginCutscene()
        {
            // Any dialogue left from earlier is cleared first. Then each SetPortraits call sets
            // the portraits and speaker name for the Add call that follows it. The fourth argument
            // names a left speaker, used with AddLeftDialogue, and the fifth names a right
            // speaker, used with AddRightDialogue.
            DialogueScreen dScreen = this.Game.ScreenManager.getDialogueScreen();
            dScreen.ClearAllDialogue();
            dScreen.SetPortraits("", "Portrait_RadioQuiet_Sprite", "", "", "LOC_ID_NAME_RADIO_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_1");
            dScreen.SetPortraits("", "Portrait_RadioTalk_Sprite", "", "", "LOC_ID_NAME_RADIO_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_2");
            // The left portrait appears here for the first time; it stays in the first slot for
            // the rest of the exchange while only its expression changes.
            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionSad_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_4");
            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionLaugh_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_5");
            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionDrama_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_6");
            dScreen.SetPortraits("Portrait_FighterPissed_Sprite", "Portrait_ScorpionDrama_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_7");
            dScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_ScorpionDrama_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_8");
            dScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_ScorpionSurprise_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_9");
            dScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_ScorpionLaugh_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_10");
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_ScorpionMad_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_12");
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_13");
            dScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_ScorpionTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_15");
            dScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_16");
            dScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_RadioQuiet_Sprite", "", "", "LOC_ID_NAME_RADIO_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_17");
            dScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_18");
            // The right portrait switches from the Scorpion and radio sprites to the engineer for
            // this one line.
            dScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_19");
            dScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_FIRST_TALK_22");
            // The screen is shown only after every line is queued, and it is tied to the host
            // controller, whose input advances the dialogue that CheckDialogueCompleteAction waits
            // on.
            this.Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, this.hostControllerIndex);
        }

        public override void OnEnter()
        {
            base.OnEnter();

            // Starts the fade only after base.OnEnter has finished its own entry work.
            this.FadeScreen(1, 1, 0);
        }

    }
}
