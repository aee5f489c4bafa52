/*
 * Defines six scripted cutscene conversations. Each one is a class implementing IDialogueObj, and
 * its RunDialogue fills the dialogue screen and then shows it. Every RunDialogue follows the same
 * order: fetch the DialogueScreen from game.ScreenManager, clear it, then queue lines. Each line
 * is queued as a SetPortraits call followed by an AddLeftDialogue or AddRightDialogue call.
 * Finally the method asks the screen manager to display the Dialogue screen for the host
 * controller. The classes hold no fields, so each run rebuilds its script from scratch, and lines
 * and speaker names are passed as identifier strings rather than display text.
 */
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// A two-line script with only a right-side speaker. Both lines use the same portrait and name,
    /// yet SetPortraits is still repeated before each line, as every script here does.
    /// </summary>
    public class Dialogue_DeadAlarm_01 : IDialogueObj
    {
        public Dialogue_DeadAlarm_01() { }

        /// <summary>
        /// The screen is taken from the screen manager rather than created here, so this method
        /// only configures it and then hands control to the manager through DisplayScreen.
        /// </summary>
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen ds;

            ds = game.ScreenManager.getDialogueScreen();
            // Clearing comes before any line is queued, so the lines added below start from an
            // empty screen instead of following whatever was set up before.
            ds.ClearAllDialogue();

            // In every call here the third and sixth arguments are empty. The speaker's name
            // identifier goes in the fourth argument when the next line is added on the left, and
            // in the fifth when it is added on the right.
            ds.SetPortraits("", "Portrait_WallCannon_Sprite", "", "", "LOC_ID_NAME_WALLCANNON_B_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_DEAD_ALARM_1", 0, true);
            ds.SetPortraits("", "Portrait_WallCannon_Sprite", "", "", "LOC_ID_NAME_WALLCANNON_B_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_DEAD_ALARM_3", 0, true);

            // Display is requested only after every line and portrait has been queued, passing
            // through the controller index given by the caller.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

    /// <summary>
    /// Four lines that switch from a right speaker to a left one and back. The later right-side
    /// calls still pass a left portrait while naming only the right speaker.
    /// </summary>
    public class Dialogue_FirstAlarm_01 : IDialogueObj
    {
        public Dialogue_FirstAlarm_01() { }

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen ds;

            ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            ds.SetPortraits("", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_ALARM_1", 0, true);
            // Switching to a left line moves the name identifier to the fourth argument and leaves
            // the fifth empty, while the right portrait argument is still supplied.
            ds.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_ALARM_2", 0, true);
            ds.SetPortraits("Portrait_SniperShock_Sprite", "Portrait_WallCannon_Sprite", "", "", "LOC_ID_NAME_WALLCANNON_B_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_ALARM_3", 0, true);
            ds.SetPortraits("Portrait_SniperShock_Sprite", "Portrait_WallCannon_Sprite", "", "", "LOC_ID_NAME_WALLCANNON_B_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_ALARM_4", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

    public class Dialogue_FoundTitans_01 : IDialogueObj
    {
        public Dialogue_FoundTitans_01() { }

        /// <summary>
        /// Eight lines alternating strictly between a left speaker and a right speaker. Only the
        /// expression sprite changes on each side from line to line.
        /// </summary>
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen ds;

            ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            ds.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_1", 0, true);
            // When the right speaker first appears, the left portrait from the previous call is
            // passed again. Across this script, each side's portrait carries over while the other
            // side talks.
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_2", 0, true);
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_3", 0, true);
            ds.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_4", 0, true);
            ds.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_5", 0, true);
            ds.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_6", 0, true);
            ds.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_7", 0, true);
            ds.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FOUND_TITANS_8", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

    /// <summary>
    /// Eight alternating lines in which the right speaker changes between three characters, while
    /// the left speaker's sprite changes on each of its own lines.
    /// </summary>
    public class Dialogue_FirstContact_01 : IDialogueObj
    {
        public Dialogue_FirstContact_01() { }

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen ds;

            ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            ds.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_1", 0, true);
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_2", 0, true);
            // For this left line the right sprite argument is empty. This differs from the script
            // in Dialogue_FoundTitans_01, which keeps passing the previous right portrait across
            // left lines.
            ds.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_3", 0, true);
            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_4", 0, true);
            ds.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_5", 0, true);
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_6", 0, true);
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_7", 0, true);
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_FighterHappy_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_FIRST_CONTACT_8", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

    /// <summary>
    /// Seven lines that open and close with right-side lines in a row, with left lines between
    /// them.
    /// </summary>
    public class Dialogue_MinotaurFight_01 : IDialogueObj
    {
        public Dialogue_MinotaurFight_01() { }

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen ds;

            ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            // The opening lines give no left portrait, so the first left portrait appears only
            // when the left speaker is added.
            ds.SetPortraits("", "Portrait_MinotaurLaugh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_FIGHT_1", 0, true);
            ds.SetPortraits("", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_FIGHT_2", 0, true);
            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_MinotaurTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_FIGHT_3", 0, true);
            ds.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_MinotaurHuh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_FIGHT_4", 0, true);
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_MinotaurHuh_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_FIGHT_5", 0, true);
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_MinotaurArm_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_FIGHT_6", 0, true);
            // Two consecutive right lines differ only in the right sprite. A change of expression
            // for the same speaker is therefore made by a fresh SetPortraits call, not by the Add
            // call.
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_MinotaurBack_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_FIGHT_7", 0, true);
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

    /// <summary>
    /// Same shape as Dialogue_DeadAlarm_01: two right-side lines with identical portrait and name
    /// arguments, each with its own SetPortraits call.
    /// </summary>
    public class Dialogue_WakingRobot_01 : IDialogueObj
    {
        public Dialogue_WakingRobot_01() { }

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen ds;

            ds = game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            ds.SetPortraits("", "Portrait_GiantBrute_Sprite", "", "", "LOC_ID_NAME_GIANTBRUTE_B_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_WAKING_ROBOT_1", 0, true);
            ds.SetPortraits("", "Portrait_GiantBrute_Sprite", "", "", "LOC_ID_NAME_GIANTBRUTE_B_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_WAKING_ROBOT_2", 0, true);

            // As in every script here, this call is the last step and nothing follows it.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
