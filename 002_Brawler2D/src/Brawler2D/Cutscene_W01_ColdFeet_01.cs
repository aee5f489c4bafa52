/*
 * Scripts a night-time camp cutscene. The constructor sets the fade, level override, time of day
 * and music. Initialize queues a timed sequence of actions, and that sequence calls Dialogue1 and
 * Dialogue2 by name when it reaches them. Each dialogue method clears and refills the shared
 * dialogue screen, then shows it. The sequence waits for each conversation to finish before
 * continuing, and ends the cutscene after the second one.
 */
using JalmeVik;
using Tweener;
using Tweener.Ease;
using InputSystem2;
using Microsoft.Xna.Framework;


namespace Brawler2D
{
    class Cutscene_W01_ColdFeet_01 : CutsceneCampScreen
    {
        public Cutscene_W01_ColdFeet_01(GameController game)
            : base(game)
        {
            this.hasGlobalFade = true;
            this.levelXMLOverride = "Camp_W01";
            this.timeOfDay = TimeOfDay.Night;
            this.m_defaultSongType = SongType.World1_BaseCamp_Old;
        }

        public override void Initialize()
        {
            // Base setup runs first because the sequence below uses inherited members such as
            // m_cutsceneLS and the four characters.
            base.Initialize();
            this.SetIntroText("LOC_ID_CUTSCENE_SETUP_GENERIC_LATER_NIGHT");

            // Each action added between Begin and End is queued onto m_cutsceneLS in the order
            // written.
            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new DelayAction(1.0f));
            // RunFunctionAction names its target method as a string, so renaming StartIntroText,
            // Dialogue1, Dialogue2, FadeScreen or EndCutscene requires updating these strings too.
            LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));

            // All four characters start SleepOpenStart back to back, with no delay between them.
            LogicSet.Add(new PlayAnimationAction(this.m_engineer, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));
            LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));
            LogicSet.Add(new PlayAnimationAction(this.m_fighter, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));
            LogicSet.Add(new PlayAnimationAction(this.m_tank, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));

            // Only three characters continue from SleepOpenStart to SleepCloseEnd, and the tank is
            // left out. Not counting any time the animation actions take, the sniper starts 0.5 s
            // after the engineer and the fighter 0.75 s after.
            LogicSet.Add(new PlayAnimationAction(this.m_engineer, "SleepOpenStart", "SleepCloseEnd", loopAnimation: false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepCloseEnd", loopAnimation: false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(this.m_fighter, "SleepOpenStart", "SleepCloseEnd", loopAnimation: false));

            // Not counting animation time, this pause puts the first conversation about 6.25 s
            // after the engineer's animation starts.
            LogicSet.Add(new DelayAction(5.5f));

            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            // Holds the sequence until the player finishes the first conversation, so the fade
            // cannot start while it is still on screen.
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", 0.5f, 0, 1));
            // Leaves 2 s after the fade call before the second conversation opens.
            LogicSet.Add(new DelayAction(2.0f));

            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            //End Cutscene 
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            LogicSet.End();
        }

        /// <summary>
        /// Clearing first keeps lines from any earlier conversation out of this one. Each
        /// SetPortraits call comes just before the line it sets up, so reordering the pairs changes
        /// which faces and names go with which line.
        /// </summary>
        public void Dialogue1()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            ds.SetPortraits("", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_1");
            ds.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_2");
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_3");
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_4");
            ds.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_5");
            ds.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_6");
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_7");
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_8");
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_9");
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_10");
            ds.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_11");
            ds.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_FighterHappy_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_12");

            // The dialogue screen is shown only after every line has been queued.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, this.hostControllerIndex);
        }

        /// <summary>
        /// The second conversation is a single line from the sniper, with only the left portrait
        /// set.
        /// </summary>
        public void Dialogue2()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            ds.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_13");

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, this.hostControllerIndex);
        }
    }
}
