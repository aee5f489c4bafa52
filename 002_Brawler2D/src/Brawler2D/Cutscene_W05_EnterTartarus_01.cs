/*
 * Plays a night cutscene on SpaceCutsceneCampScreen, using its inherited m_engineer, m_sniper,
 * m_fighter and m_tank fields. The constructor enables the global fade and sets a space ambience
 * event. Initialize sets the intro text and queues a sequence: start the intro, pose and stagger
 * the sleepers, wait, run Dialogue1 and check it, fade, wait, run Dialogue2 and check it, then
 * EndCutscene. Each dialogue method rebuilds the shared dialogue screen and displays it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;

namespace Brawler2D
{
    class Cutscene_W05_EnterTartarus_01 : SpaceCutsceneCampScreen
    {
      
        public Cutscene_W05_EnterTartarus_01(GameController game)
            : base(game)
        {
            hasGlobalFade = true;

            // adding in ambient noise
            m_ambienceEventName = "event:/SFX/Environments/Space/sfx_env_space";
        }

        public override void Initialize()
        {
            // Called before the sequence is built, so the inherited character fields are used only
            // after the base has run its setup.
            base.Initialize();

            // The text key is set before StartIntroText, the first queued action, can use it.
            SetIntroText("LOC_ID_CUTSCENE_SETUP_GENERIC_LATER_NIGHT");

            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));

            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            // The stagger of 0.5, 0.25 and 0.1 matches the town camp template; the wait before
            // Dialogue1 here is 5.5 rather than 3.
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepCloseEnd", true, false, false));

            LogicSet.Add(new DelayAction(5.5f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
                LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new DelayAction(0.5f));
            // FadeScreen is invoked by name with 0.5f, 0 and 1, padded by 0.5 before and 2 after,
            // so Dialogue2 comes 2.5 in delays after the first check.
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", 0.5f, 0, 1));
            LogicSet.Add(new DelayAction(2f));

            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"));
                LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            LogicSet.End();
        }

        public void Dialogue1()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            // Each line gets its own SetPortraits call; the speaker's name key fills the slot on
            // the side passed to AddLeftDialogue or AddRightDialogue, and the other name slot
            // stays empty.
            ds.ClearAllDialogue();
            ds.SetPortraits("", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_1", 0f, true);

            ds.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_2", 0f, true);

            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_4", 0f, true);

            // The left portrait stays on the tank while the right switches to the engineer, who
            // speaks.
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_6", 0f, true);

            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_7", 0f, true);

            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_10", 0f, true);

            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_11", 0f, true);

            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_12", 0f, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue2()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            // Cleared as in Dialogue1, so only the two left-side sniper lines, with different
            // expression sprites, are queued.
            ds.ClearAllDialogue();
            ds.SetPortraits("Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_15", 0f, true);

            ds.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_ENTER_TARTARUS_16", 0f, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
