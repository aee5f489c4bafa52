/*
 * Scripts a night camp cutscene centred on a radio. Initialize builds a timed action chain in
 * m_cutsceneLS: intro text and sleep animations, a radio fade-in, a queued dialogue exchange, then
 * a fade and the end of the cutscene once dialogue completes. OnEnter positions the camera on the
 * radio and starts its sound loop at a very low volume. PlayRadio2 and StopRadio2 only set or
 * clear a flag. Update reads that flag every frame and walks one shared counter toward 1 or 0 at
 * one unit per second, applying it as the loop volume.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// Camp cutscene whose radio volume is driven frame by frame from Update rather than set once.
    /// </summary>
    class Cutscene_W03_LelantosSecondTalk_01 : CutsceneCampScreen
    {
        /// <summary>
        /// Current radio loop volume, kept between 0 and 1 by Update; it starts at 0 and is never
        /// reset, so each ramp begins where the last one stopped.
        /// </summary>
        private float m_radioSFXVolCounter;
        /// <summary>
        /// When true Update raises the counter toward 1, when false it lowers it toward 0.
        /// </summary>
        private bool m_increaseRadioSFXVolume;

        /// <summary>
        /// Only stores settings here; the base class presumably reads them later, so they must be
        /// set before Initialize.
        /// </summary>
        public Cutscene_W03_LelantosSecondTalk_01(GameController game)
            : base(game)
        {
            this.hasGlobalFade = true;
            this.timeOfDay = TimeOfDay.Night;
            this.levelXMLOverride = "Camp_W03";
            this.m_ambienceEventName = "event:/SFX/Environments/Desert/sfx_env_desert_night";
            this.m_campFireEventName = "event:/SFX/Props/Fan/sfx_prop_fan";
        }

        public override void Initialize()
        {
            base.Initialize();
            // At 1/20 the camp fire prop animates more slowly than the engineer, who runs at 1/15.
            this.m_campFire.AnimationSpeed = 1f / 20f;

            this.SetIntroText("LOC_ID_CUTSCENE_SETUP_WHINING");
            this.PositionPlayers();

            // Actions run in order; each DelayAction holds the chain, so the radio ramp starts 3
            // seconds in and the dialogue 4 seconds after that.
            LogicSet.Begin(this.m_cutsceneLS);
            {
                LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));
                LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepOpenStart"));
                LogicSet.Add(new PlayAnimationAction(this.m_fighter, "SleepOpenStart", "SleepOpenStart"));
                LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepCloseEnd"));
                LogicSet.Add(new PlayAnimationAction(this.m_fighter, "SleepOpenStart", "SleepCloseEnd"));
                LogicSet.Add(new DelayAction(3f));
                LogicSet.Add(new RunFunctionAction(this, "PlayRadio2"));
                LogicSet.Add(new DelayAction(4f));
                LogicSet.Add(new RunFunctionAction(this, "BeginCutscene"));

                // Gates the chain so the radio only fades out after the player finishes the queued
                // dialogue.
                LogicSet.Add(new CheckDialogueCompleteAction(this.Game));
                LogicSet.Add(new RunFunctionAction(this, "StopRadio2"));

                LogicSet.Add(new DelayAction(0.5f));
                // Fades over 0.5 seconds, using the same FadeScreen that OnEnter calls with
                // different arguments.
                LogicSet.Add(new RunFunctionAction(this, "FadeScreen", new object[] { 0.5f, 0, 1 }));
                LogicSet.Add(new DelayAction(2f));

                // Second completion check before ending, so the cutscene cannot end while dialogue
                // is still up.
                LogicSet.Add(new CheckDialogueCompleteAction(this.Game));
                LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            }
            LogicSet.End();
        }

        public void PositionPlayers()
        {
            this.m_tank.PlayAnimation("ReadyLoopStart", "ReadyLoopEnd", true);
            this.m_tank.Flip = SpriteEffects.None;
            this.m_tank.AnimationSpeed = 0.1f;
            this.m_tank.hasShadow = true;
            this.m_tank.shadowYOffset = 28;
            this.m_tank.shadowWidth = 50;
            // The offset is added to wherever the base class placed the tank. For example, a tank
            // at (400, 500) ends at (350, 310).
            this.m_tank.Position += new Vector2(-50, -190);

            this.m_engineer.PlayAnimation("StandStart", "StandEnd", true);
            this.m_engineer.Flip = SpriteEffects.None;
            this.m_engineer.AnimationSpeed = 1 / 15f;
            this.m_engineer.hasShadow = true;
            this.m_engineer.shadowYOffset = 28;
            this.m_engineer.shadowWidth = 50;
            // Placed relative to the tank's already shifted position, so this must follow the
            // tank's move. With the tank at (350, 310), the engineer lands at (230, 320).
            this.m_engineer.Position = this.m_tank.Position + new Vector2(-120, 10);
        }

        public void BeginCutscene()
        {
            var dScreen = this.Game.ScreenManager.getDialogueScreen();

            // Clears earlier lines so only this exchange is shown.
            dScreen.ClearAllDialogue();
            // Portraits are set before every line. Left lines name the speaker in the fourth
            // argument and right lines in the fifth, leaving the other empty.
            dScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_1");

            dScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_ScorpionMad_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_2");

            dScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_3");

            dScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_ScorpionSad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_4");

            dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionSad_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_6");

            dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_ScorpionLaugh_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_7");

            dScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_ScorpionDrama_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_8");

            dScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_ScorpionSad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_9");

            dScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_ScorpionTalk_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_11");

            dScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_ScorpionDrama_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_12");

            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionDrama_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_13");

            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_14");

            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionSad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_15");

            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionDrama_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_16");

            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1");
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_18");

            dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_RadioQuiet_Sprite", "", "", "LOC_ID_NAME_RADIO_1" );
            
            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_19");

            // The right portrait is empty, so only the tank is pictured for this line.
            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
            
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_20");

            dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");

            dScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_21");

            dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LELANTOS_SECOND_TALK_22");

            // The screen is shown only after every line is queued.
            this.Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, this.hostControllerIndex);
        }

        public override void OnEnter()
        {
            base.OnEnter();

            this.FadeScreen(1, 1, 0);
            this.Camera.Position = this.m_radio.Position;
            // Raises the view 25 units above the radio.
            this.Camera.Y -= 25;

            this.PlayRadioLoop();
            this.m_radio.PlayAnimation("TalkStart", "TalkEnd",true);
            // The counter is still 0 here, and Update's falling branch does nothing at 0. So this
            // near-silent volume holds until PlayRadio2 runs.
            this.m_radioSFXLoop.setVolume(0.01f);
        }

        public void PlayRadio2()
        {
            // With no loop, nothing changes and the flag stays false, so Update never ramps.
            if (this.m_radioSFXLoop != null)
            {
                // Drops from the 0.01 set in OnEnter to 0, matching the counter so the ramp starts
                // from silence.
                this.m_radioSFXLoop.setVolume(0);
                this.m_increaseRadioSFXVolume = true;
            }
        }

        public void StopRadio2()
        {
            // Update then lowers the volume from its current level to 0 over about a second.
            this.m_increaseRadioSFXVolume = false;
        }

        /// <summary>
        /// With 0.4-second frames while rising, the counter goes 0.4, 0.8, then 1.2, which is
        /// clamped to 1. After that the branch stops calling setVolume.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (this.m_increaseRadioSFXVolume)
            {
                if (this.m_radioSFXLoop != null)
                {
                    if (this.m_radioSFXVolCounter < 1)
                    {
                        this.m_radioSFXVolCounter += elapsedSeconds;

                        if (this.m_radioSFXVolCounter > 1)
                        {
                            this.m_radioSFXVolCounter = 1;
                        }

                        this.m_radioSFXLoop.setVolume(this.m_radioSFXVolCounter);
                    }
                }
            }

            // This is a separate check rather than an else; the flag cannot change between the two
            // checks, so only one branch acts each frame.
            if (!this.m_increaseRadioSFXVolume)
            {
                if (this.m_radioSFXLoop != null)
                {
                    if (this.m_radioSFXVolCounter > 0)
                    {
                        // Falls at the same rate it rose, so a full fade-out from 1 takes about
                        // one second.
                        this.m_radioSFXVolCounter -= elapsedSeconds;

                        if (this.m_radioSFXVolCounter < 0)
                        {
                            this.m_radioSFXVolCounter = 0;
                        }

                        this.m_radioSFXLoop.setVolume(this.m_radioSFXVolCounter);
                    }
                }
            }

            // The base update runs after the volume step.
            base.Update(elapsedSeconds);
        }

    }
}
