/*
 * Plays a night-time camp cutscene on the Camp_W02 level, with the grasslands night ambience. The
 * constructor sets the scene, and Initialize queues a timed sequence into m_cutsceneLS. In that
 * sequence the party falls asleep except the tank, and the camera pans to the radio. The sequence
 * then calls BeginCutscene by name, which loads the whole conversation into the shared dialogue
 * screen and shows it. EndCutscene is queued only after the dialogue-complete check.
 */
using JalmeVik;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    class Cutscene_W02_TurtleCreed_01 : CutsceneCampScreen
    {
        public Cutscene_W02_TurtleCreed_01(GameController game)
            : base(game)
        {
            hasGlobalFade = true;
            timeOfDay = TimeOfDay.Night;
            // Makes the camp screen load the Camp_W02 level data instead of its default level.
            levelXMLOverride = "Camp_W02";
            m_ambienceEventName = "event:/SFX/Environments/Grasslands/sfx_env_grasslands_night";
        }

        public override void Initialize()
        {
            base.Initialize();
            // Only sets the intro text here; it is shown later, when the queued StartIntroText
            // step runs after the first one-second delay.
            SetIntroText( "LOC_ID_CUTSCENE_SETUP_GENERIC_LATER_NIGHT" );

            // The explicit delays queued below add up to 1.0 + 0.5 + 0.25 + 4.0 + 1.0 + 2.0 = 8.75
            // seconds, not counting the animations and the camera tween.
            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new DelayAction(1.0f));
            LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));

            // All four party members start on the SleepOpenStart label so they match before any of
            // them closes their eyes.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));

            // Only the engineer, sniper and fighter play through to SleepCloseEnd, staggered by
            // the short delays; the tank is never given the closing range, so it stays awake.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));


            LogicSet.Add(new DelayAction(4.0f));
                                          
            // Moves the camera over 1.5 seconds to the radio's X, with Y set 25 units below the
            // radio's Y, so the radio is in view before it animates.
            LogicSet.Add(new TweenPropertyAction(Camera, 1.5f, Ease.Quad.EaseInOut, true,
                            "X", m_radio.X, "Y", m_radio.Y - 25)); 

            LogicSet.Add(new DelayAction(1.0f));
            LogicSet.Add(new RunFunctionAction(this, "AnimateRadio"));
            LogicSet.Add(new DelayAction(2.0f));

            // The RunFunctionAction steps refer to methods by name strings, so renaming
            // BeginCutscene, AnimateRadio, StartIntroText or EndCutscene means updating these
            // strings too.
            LogicSet.Add(new RunFunctionAction(this, "BeginCutscene"));
            // Sits between BeginCutscene and EndCutscene so the ending step comes only after this
            // dialogue check.
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));

            LogicSet.End();
        }

        /// <summary>
        /// Queues every line before the dialogue screen is displayed. Each SetPortraits call
        /// applies to the line added right after it. The speaker's name goes in the fourth argument
        /// for left lines and in the fifth for right lines.
        /// </summary>
        public void BeginCutscene()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            // Clears any lines left from earlier dialogue so only this conversation plays.
            ds.ClearAllDialogue();

            ds.SetPortraits("", "Portrait_RadioQuiet_Sprite", "", "", "LOC_ID_NAME_RADIO_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_1", 0, true);

            ds.SetPortraits("", "Portrait_RadioTalk_Sprite", "", "", "LOC_ID_NAME_RADIO_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_2", 0, true);

            ds.SetPortraits("", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_3", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleAngry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_4", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleWorry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_5", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleHide_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_7", 0, true);

            ds.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_TurtleHide_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_8", 0, true);

            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_TurtleLaugh_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_9", 0, true);

            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_14", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_16", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleHide_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_17", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_RadioQuiet_Sprite", "", "", "LOC_ID_NAME_RADIO_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_19", 0, true);

            // An empty right portrait string leaves that side without a portrait while the tank
            // speaks.
            ds.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_20", 0, true);

            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_21", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_CREED_22", 0, true);

            // Displays the dialogue screen for the host controller after the full queue is built,
            // so the conversation starts with every line already in place.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
