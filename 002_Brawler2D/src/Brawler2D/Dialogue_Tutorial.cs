/*
 * Holds one method per tutorial step, and each builds and opens a short scripted conversation.
 * Every step method works in the same order: get the DialogueScreen from the ScreenManager, clear
 * it, and queue one to four lines. Each line is preceded by a SetPortraits call with three sprite
 * slots and three name-key slots, and the method ends with DisplayScreen for ScreenType.Dialogue
 * and the host controller. The methods keep no state of their own; the only shared object is the
 * DialogueScreen they each refill. A caller picks a step by calling its method.
 */
using InputSystem2;

namespace Brawler2D
{
    public class Dialogue_Tutorial : IDialogueObj
    {
        // Game-related tutorial functions
        public void RunMovementTutorial(GameController game, int hostControllerIndex)
        {
            // The screen comes from the ScreenManager rather than being created here, so it is
            // cleared before this step's lines are queued.
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // In the movement step Tank speaks the first two lines on the left, and only the
            // expression sprite changes between them. The name key stays in the fourth slot
            // because both lines are left-side lines.
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            // Every Add call in this document passes 0.0f and true; only the line key and the side
            // change.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_MOVE_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_MOVE_2", 0.0f, true);

            // Tank's Sip sprite stays in the first slot while the Engineer is added in the second.
            // The name key moves to the fifth slot to match the right-side line.
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TUT_MOVE_3", 0.0f, true);

            // Display comes last so that all three lines are queued before the Dialogue screen is
            // requested for hostControllerIndex.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Engineer dodge step: three lines, spoken by Tank, then the Sniper on the right, then
        /// Tank again.
        /// </summary>
        public void RunEngineerDodgeTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_ENG_ROLL_1", 0.0f, true);

            // Tank's Umm sprite is passed again in the first slot alongside the Sniper, with the
            // Sniper's name key in the fifth slot for the right-side line.
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TUT_ENG_ROLL_2", 0.0f, true);

            // This call fills only the first sprite slot, so the Sniper sprite given just before
            // is not passed for the final line.
            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_ENG_ROLL_3", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Engineer attack step: a single Tank line with the Surprise sprite. One-line steps still
        /// clear and display the screen the same way as longer ones.
        /// </summary>
        public void RunEngineerAttackTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_ENG_PISTOL_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Big shot step: two left lines in a row by Tank, switching from the Sip to the Stern
        /// sprite. Each line gets its own SetPortraits call even though only the sprite differs.
        /// </summary>
        public void RunEngineerBigShotTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_ENG_BIGSHOT_1", 0.0f, true);
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_ENG_BIGSHOT_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// The turret step follows the big shot step's shape, moving from the Talk sprite to Stern
        /// across two Tank lines.
        /// </summary>
        public void RunEngineerTurretTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_ENG_TURRET_1", 0.0f, true);
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_ENG_TURRET_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Engineer swap step: one Tank line with the Stern sprite.
        /// </summary>
        public void RunEngineerSwapTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SWAP_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Fighter greeting: the Fighter is the only speaker, placed in the left slots with the
        /// HandShake sprite and the Fighter name key.
        /// </summary>
        public void RunFighterGreetingTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_GREETINGS_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Fighter counter step: one Tank line with the Stern sprite.
        /// </summary>
        public void RunFighterCounterTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_COUNTER_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// The second counter step uses its own COUNTER2 line key and the Surprise sprite, as a
        /// separate method from RunFighterCounterTutorial.
        /// </summary>
        public void RunFighterCounterTutorial2(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_COUNTER2_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Fighter attack step: two Tank lines, first with the Talk sprite and then with Stern.
        /// </summary>
        public void RunFighterAttackTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_ATTACK_1", 0.0f, true);
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_ATTACK_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Spin step: one Tank line with the Talk sprite.
        /// </summary>
        public void RunFighterSpinTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_SPIN_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Walk step: one Tank line with the Talk sprite; it differs from the spin step only in its
        /// line key.
        /// </summary>
        public void RunFighterWalkTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_WALK_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// The jump step is the longest here, with four lines. It opens with the Fighter on the
        /// right and no left portrait.
        /// </summary>
        public void RunFighterJumpTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TUT_FTR_LEAP_1", 0.0f, true);

            // Tank takes the left side with the Irritated sprite, and the Fighter sprite is not
            // passed again.
            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_LEAP_2", 0.0f, true);

            // Both name slots are filled here, Tank in the fourth and Sniper in the fifth, while
            // the line is added on the left. Every other pair in this file fills only the
            // speaker's side.
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "LOC_ID_NAME_SNIPER_1", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_LEAP_3", 0.0f, true);

            // The last line returns to Tank alone with the Stern sprite.
            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_LEAP_4", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Fighter swap step: one Tank line with the Stern sprite.
        /// </summary>
        public void RunFighterSwapTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FTR_SWAP_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Sniper grapnel step: one Tank line with the Stern sprite, keyed SNP_GRAPMINE.
        /// </summary>
        public void RunSniperGrapnelTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_GRAPMINE_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Sniper walk step: two Tank lines, first with the Worry sprite and then with Stern.
        /// </summary>
        public void RunSniperWalkTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_WALK_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_WALK_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Sniper attack step: one Tank line with the Stern sprite.
        /// </summary>
        public void RunSniperAttackTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_ATTACK_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Mine step: one Tank line with the Stern sprite.
        /// </summary>
        public void RunSniperMineTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_MINE_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Empower step: one Tank line with the Stern sprite. Its line key uses FOCUS rather than
        /// the method's wording.
        /// </summary>
        public void RunSniperEmpowerTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_FOCUS_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Sniper swap step: two Tank lines, first with the Sip sprite and then with Spit.
        /// </summary>
        public void RunSniperSwapTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_SWAP_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_SNP_SWAP_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
        
        /// <summary>
        /// Tank shield step: Tank opens with the Worry sprite, then the Fighter speaks two lines
        /// from the same left slots. The left side changes character instead of a right portrait
        /// being added.
        /// </summary>
        public void RunTankShieldTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_BLOCK_1", 0.0f, true);

            // The Fighter's name key goes in the fourth slot because this line is added with
            // AddLeftDialogue.
            dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_BLOCK_2", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_BLOCK_3", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Tank attack step: one Fighter line on the left with the Ooh sprite.
        /// </summary>
        public void RunTankAttackTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_ATTACK_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Dash step: two Fighter lines, first with the HandShake sprite and then with Happy.
        /// </summary>
        public void RunTankDashTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_DASH_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_DASH_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Shout step: two Fighter lines, first with the Angry sprite and then with Happy.
        /// </summary>
        public void RunTankShoutTutorial(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_FighterAngry_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_SHOUT_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_SHOUT_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Completion sequence: two Fighter lines, first with the Happy sprite and then with Nice,
        /// keyed TNK_DONE.
        /// </summary>
        public void RunTutorialComplete(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_DONE_1", 0.0f, true);

            dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_DONE_2", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// General failure sequence: one Tank line with the Spit sprite.
        /// </summary>
        public void RunTutorialFail(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_FAIL_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Block failure sequence: one Fighter line with the Shock sprite, keyed to the tank block
        /// step.
        /// </summary>
        public void RunTutorialTankBlockFail(GameController game, int hostControllerIndex)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TUT_TNK_BLOCK_FAIL_1", 0.0f, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName) {}
    }
}
