/*
 * Sets up a night camp scene on the Camp_W02 level that leads into a conversation led by the tank.
 * The constructor sets base-class fields before Initialize runs. Initialize calls the base first,
 * sets the intro text, then queues a timed action list on m_cutsceneLS: a delay, the intro text,
 * sleep animations, a long pause, BeginCutscene, a dialogue check and EndCutscene. BeginCutscene
 * fills the dialogue screen with fifteen lines and shows it for the host controller.
 */
using JalmeVik;

namespace Brawler2D
{
    class Cutscene_W02_TurtleBase_01 : CutsceneCampScreen
    {
        public Cutscene_W02_TurtleBase_01(GameController game)
            : base(game)
        {
            // These three inherited fields are set in the constructor, before Initialize runs.
            hasGlobalFade = true;
            timeOfDay = TimeOfDay.Night;
            levelXMLOverride = "Camp_W02";
        }

        public override void Initialize()
        {
            // base.Initialize runs before anything else here; m_engineer, m_sniper, m_fighter and
            // m_tank are inherited and not assigned in this class.
            base.Initialize();
            // The intro text is set here but shown only when the queued StartIntroText action
            // fires, 1.0 after the list starts.
            SetIntroText( "LOC_ID_CUTSCENE_SETUP_GENERIC_LATER_NIGHT" );

            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new DelayAction(1.0f));
            LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));

            // Each character first gets SleepOpenStart as both its start and end animation,
            // holding all four in that pose.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));

            // Only three characters get the SleepOpenStart-to-SleepCloseEnd pass, so m_tank keeps
            // the pose from the first pass.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));

            // The explicit delays before BeginCutscene total 7.25 (1.0 + 0.5 + 0.25 + 5.5).
            LogicSet.Add(new DelayAction(5.5f));

            // The method is named by a string, so renaming BeginCutscene or EndCutscene means
            // changing these strings too.
            LogicSet.Add(new RunFunctionAction(this, "BeginCutscene"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));

            LogicSet.End();
        }

        /// <summary>
        /// Runs through the RunFunctionAction queued above; clears the dialogue screen, queues
        /// fifteen portrait-and-line pairs, then displays it.
        /// </summary>
        public void BeginCutscene()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            // As in every pair here, the slot of the name key marks the speaker: the fourth
            // argument for left lines (the tank) and the fifth for right lines (the engineer or
            // the sniper).
            ds.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_1", 0, true);

            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_2", 0, true);

            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_3", 0, true);

            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_4", 0, true);

            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerPlotting_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_5", 0, true);

            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerPlotting_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_6", 0, true);

            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_7", 0, true);

            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_8", 0, true);

            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_9", 0, true);

            ds.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_10", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_11", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_12", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_13", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_14", 0, true);

            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_BASE_15", 0, true);

            // The screen is shown only after all fifteen lines are queued; hostControllerIndex is
            // inherited.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
