/*
 * Builds scripted conversations for the dialogue screen, with one small class per scene, each
 * implementing IDialogueObj through a single RunDialogue method. Each RunDialogue works in the
 * same order. It fetches the shared DialogueScreen from the screen manager, clears any lines it
 * still holds, and queues lines by pairing a SetPortraits call with an AddLeftDialogue,
 * AddRightDialogue or AddCentreDialogue call. Last, it asks the screen manager to display the
 * dialogue screen for hostControllerIndex. All text and names are passed as localisation keys and
 * sprite names, never as literal text. The four monolith classes also turn on clouds, read
 * stageName to choose which clue or note to show, and for the Clue and Note stages set a matching
 * SkillType on every active player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using InputSystem2;
namespace Brawler2D
{
    #region HINT_W01_01

    /// <summary>
    /// Shows a single line of clue text spoken from the right side, and ignores stageName. The four
    /// PromClue classes and Dialogue_Hint_PromGate_01 are identical apart from the text key passed
    /// to AddRightDialogue, so a new hint of this kind only needs a new key.
    /// </summary>
    public class Dialogue_Hint_W01_PromClue_04 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            // The dialogue screen is a shared object fetched from the screen manager, so lines
            // from an earlier conversation are still on it until ClearAllDialogue runs below. The
            // extra braces after this line only scope the setup code and have no runtime effect.
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
                // In this file the speaker-name key always sits in the SetPortraits slot that
                // matches the side of the next Add call: the fourth slot for AddLeftDialogue, the
                // fifth for AddRightDialogue, and the sixth (with a container sprite in the third)
                // for AddCentreDialogue. Here the name key is in the fifth slot and the sprite in
                // the second, matching a right-side line. Every Add call in this file passes 0.0f
                // and true as its last two arguments.
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_HINT_W01_CLUE_04_1", 0.0f, true);
            }
            // Display comes last, after all lines are queued; hostControllerIndex is passed to the
            // screen manager unchanged.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    /// <summary>
    /// Same setup as the other PromClue hints, showing the third clue key.
    /// </summary>
    public class Dialogue_Hint_W01_PromClue_03 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_HINT_W01_CLUE_03_1", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    /// <summary>
    /// Same setup as the other PromClue hints, showing the second clue key.
    /// </summary>
    public class Dialogue_Hint_W01_PromClue_02 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_HINT_W01_CLUE_02_1", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    /// <summary>
    /// Same setup as the other PromClue hints, showing the first clue key.
    /// </summary>
    public class Dialogue_Hint_W01_PromClue_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_HINT_W01_CLUE_01_1", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    /// <summary>
    /// Uses the same Prometheus sprite and peddler name key as the W01 clue hints, but with a gate
    /// hint key instead of a numbered clue.
    /// </summary>
    public class Dialogue_Hint_PromGate_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_HINT_PROMGATE_1", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region ARTILLERISTFIGHT_01
    /// <summary>
    /// Four-line exchange that alternates sides: left, right, left, right. From the second line on,
    /// both portrait slots are given sprites, even though each line names only one speaker.
    /// </summary>
    public class Dialogue_ArtilleristFight_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_Artillerist_Sprite", "", "", "LOC_ID_NAME_ARTILLERIST_B_1", "", "");
                // The first line fills only the left portrait and the left name; the right sprite
                // and all other slots are empty strings.
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_1", 0.0f, true);
                // The same artillerist sprite now goes in both slots, and the name key moves from
                // the fourth to the fifth slot, so the next line is spoken from the right.
                dScreen.SetPortraits("Portrait_Artillerist_Sprite", "Portrait_Artillerist_Sprite", "", "", "LOC_ID_NAME_ARTILLERIST_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_2", 0.0f, true);
                dScreen.SetPortraits("Portrait_Artillerist_Sprite", "Portrait_Artillerist_Sprite", "", "LOC_ID_NAME_ARTILLERIST_B_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_3", 0.0f, true);
                // Both sprites change for the last line. The right slot becomes the sniper sprite
                // with the sniper name key, and the left slot now holds a tank sprite with no name
                // key.
                dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_SniperAimFlip_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_4", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region DEMO_IGF
    /// <summary>
    /// A single left-side line keyed to a demo text entry. It follows the same one-line pattern as
    /// the hint classes, but from the left.
    /// </summary>
    public class Dialogue_IGFDemo_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_DEMO_IGF_1_1", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region END_CRYSTALFINAL_01
    /// <summary>
    /// Three lines: one left-side line from the sniper, then two right-side lines from the
    /// engineer.
    /// </summary>
    public class Dialogue_CrystalFinalReveal_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRYSTAL_FINAL_REVEAL_1", 0.0f, true);
                // Between this line and the next, only the right sprite changes (Repair to Read);
                // the name key and the left sprite stay the same.
                dScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRYSTAL_FINAL_REVEAL_2", 0.0f, true);
                dScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_CRYSTAL_FINAL_REVEAL_3", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region END_CRYSTALFINAL_02
    /// <summary>
    /// Two left-side lines from the tank.
    /// </summary>
    public class Dialogue_CrystalFinalEnd_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRYSTAL_FINAL_END_1", 0.0f, true);
                // SetPortraits is called again before the second line with exactly the same
                // arguments as before the first, which keeps the pattern of one SetPortraits call
                // per line.
                dScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CRYSTAL_FINAL_END_2", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region MINOTAURJOKE_01
    /// <summary>
    /// Six lines that alternate between the tank on the left and a minitaur speaker on the right.
    /// The text keys go 1, 2, 3, 5, 6 and 10, so only those keys are queued here.
    /// </summary>
    public class Dialogue_MinotaurExplain_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_Minitaur_Sprite", "", "", "LOC_ID_NAME_MINITAUR_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_EXPLAIN_1", 0.0f, true);
                // From here on both slots hold sprites. The tank's sprite changes between lines
                // (Worry, Stern, Umm), while the right sprite stays the same.
                dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_Minitaur_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_EXPLAIN_2", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_Minitaur_Sprite", "", "", "LOC_ID_NAME_MINITAUR_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_EXPLAIN_3", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Minitaur_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_EXPLAIN_5", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Minitaur_Sprite", "", "", "LOC_ID_NAME_MINITAUR_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_EXPLAIN_6", 0.0f, true);
                // The last two lines are both right-side lines, yet the left sprite still changes
                // to the Umm variant before the final one, even though the left slot carries no
                // name key for it.
                dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_Minitaur_Sprite", "", "", "LOC_ID_NAME_MINITAUR_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_EXPLAIN_10", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region OPTIONAL_DETOUR_1
    /// <summary>
    /// Four lines that alternate between left (fighter) and right (sniper).
    /// </summary>
    public class Dialogue_DetourToGate_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DETOUR_TO_GATE_1", 0.0f, true);
                dScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_SniperAimFlip_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_DETOUR_TO_GATE_2", 0.0f, true);
                // The fighter sprite switches from Think to Nice at the third line, while the
                // sniper sprite from the second line is kept in the right slot.
                dScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_SniperAimFlip_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DETOUR_TO_GATE_3", 0.0f, true);
                dScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_SniperAimFlip_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_DETOUR_TO_GATE_4", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region OPTIONAL_SECRET_3
    /// <summary>
    /// A single left-side line from the sniper. Dialogue_SecretGarden_02 below is the same apart
    /// from its text key.
    /// </summary>
    public class Dialogue_SecretGarden_03 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SECRET_GARDEN_3", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region OPTIONAL_SECRET_2
    /// <summary>
    /// Same as Dialogue_SecretGarden_03, with the second secret-garden text key.
    /// </summary>
    public class Dialogue_SecretGarden_02 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_SECRET_GARDEN_2", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region OPTIONAL_SECRET_1
    /// <summary>
    /// Three lines: the hoplite on the right, the tank on the left, then the hoplite again. The
    /// right-side speaker uses the hoplite sprite and the hoplite name key.
    /// </summary>
    public class Dialogue_MinotaurSecret_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_SECRET_1", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_Hoplite_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_SECRET_2", 0.0f, true);
                // The TankUmm sprite set for the second line is repeated for the third, while the
                // name key moves back to the fifth slot for a right-side line.
                dScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_SECRET_3", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region W2MONOLITH_3
    /// <summary>
    /// Handles the third W01 monolith station. Unlike the scripted scenes, what it queues depends
    /// on stageName and on whether a host player exists, and for some stages it writes skill data
    /// to every active player.
    /// </summary>
    public class Dialogue_W01_Monolith_03 : IDialogueObj
    {
        /// <summary>
        /// Example: for stageName "Clue" it queues one centre line with LOC_ID_PROMNOTE_W01_CLUE_3
        /// and sets W01_PromClue_03 to level 0 on each active player. For "Note" it queues the
        /// untranslated popup line under the note container and sets W01_PromNote_03. For "All" it
        /// queues both texts, using LOC_ID_PROMNOTE_W01_NOTE_5 for the note, and sets nothing. Any
        /// other value, including null, queues nothing and sets nothing. In every case the dialogue
        /// screen is still displayed.
        /// </summary>
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            // Get Dialogue Screen.
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            // Set Clouds.
            dScreen.addClouds = true;

            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Get host player.
                PlayerObj player = game.PlayerManager.hostPlayer;
                // Without a host player this whole block is skipped, so no lines are queued and no
                // skills change. DisplayScreen at the end still runs on the freshly cleared
                // screen.
                if (player != null)
                {
                    // None marks "nothing to grant". Only the Clue and Note cases replace it, and
                    // that is what limits the unlock loop to those two stages.
                    SkillType skillToUnlock = SkillType.None;

                    // Match station to set up all related portraits and texts.
                    switch (stageName)
                    {
                        // Matching is exact and case-sensitive, as with any C# string switch, so
                        // "clue" would fall to default.
                        case "Clue":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            // Centre lines put a UI container sprite in the third SetPortraits
                            // slot and the name key in the sixth, leaving both side portraits and
                            // side names empty.
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_3", 0.0f, true);
                            skillToUnlock = SkillType.W01_PromClue_03;
                            break;

                        case "Note":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_03_Container", "", "", "LOC_ID_NAME_G_1");
                            // The Note stage shows the untranslated popup text rather than the
                            // note's own text key; only the All case uses the readable note key.
                            dScreen.AddCentreDialogue("LOC_ID_ITEM_POPUP_ROSETTA_UNTRANSLATED", 0.0f, true);
                            skillToUnlock = SkillType.W01_PromNote_03;
                            break;

                        // All replays both entries back to back, clue first, then the note with
                        // its readable key. skillToUnlock stays None here, so this stage grants
                        // nothing.
                        case "All":
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_3", 0.0f, true);
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_03_Container", "", "", "LOC_ID_NAME_G_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_NOTE_5", 0.0f, true);
                            break;

                        // Unknown stage names fall through with no lines queued and no skill to
                        // grant.
                        default:
                            break;
                    }

                    // Set up prom chat unlock.
                    if (skillToUnlock != SkillType.None)
                    {
                        // Get player manager.
                        PlayerManager playerManagerref = player.game.PlayerManager;
                        // The loop visits only the first activePlayerArray_count entries of
                        // activePlayerArray, so the grant reaches each active player and not just
                        // the host; with a count of zero it does nothing. The manager is reached
                        // through the host player's game reference rather than the game parameter.
                        int count = playerManagerref.activePlayerArray_count;

                        // Unlock all characters.
                        for (int i = 0; i < count; i++)
                        {
                            // Each active player gets the same SkillType set to level 0 through
                            // SetSkillLevel. A later visit to the same stage repeats the same call
                            // with the same arguments.
                            playerManagerref.activePlayerArray[i].SetSkillLevel(skillToUnlock, 0);
                        }
                    }
                }
            }

            // Show dialogue screen.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region W2MONOLITH_4
    /// <summary>
    /// Fourth W01 monolith station. It has the same flow as Dialogue_W01_Monolith_03, but with the
    /// 04 clue key, note container, note name key and skills.
    /// </summary>
    public class Dialogue_W01_Monolith_04 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            // Get Dialogue Screen.
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            // Set Clouds.
            dScreen.addClouds = true;

            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Get host player.
                PlayerObj player = game.PlayerManager.hostPlayer;
                // As in the other monolith classes, addClouds has already been set to true by this
                // point, so it stays set even when there is no host player and nothing is queued.
                if (player != null)
                {
                    SkillType skillToUnlock = SkillType.None;

                    // Match station to set up all related portraits and texts.
                    switch (stageName)
                    {
                        case "Clue":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_4", 0.0f, true);
                            skillToUnlock = SkillType.W01_PromClue_04;
                            break;

                        case "Note":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_04_Container", "", "", "LOC_ID_NAME_T_1");
                            dScreen.AddCentreDialogue("LOC_ID_ITEM_POPUP_ROSETTA_UNTRANSLATED", 0.0f, true);
                            skillToUnlock = SkillType.W01_PromNote_04;
                            break;

                        case "All":
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_4", 0.0f, true);
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_04_Container", "", "", "LOC_ID_NAME_T_1");
                            // Across the four W01 monoliths, the All case pairs CLUE_1 with
                            // NOTE_1, CLUE_2 with NOTE_3, CLUE_3 with NOTE_5 and CLUE_4 with
                            // NOTE_7 for stations 01 to 04.
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_NOTE_7", 0.0f, true);
                            break;

                        default:
                            break;
                    }

                    // Set up prom chat unlock.
                    if (skillToUnlock != SkillType.None)
                    {
                        // Get player manager.
                        PlayerManager playerManagerref = player.game.PlayerManager;
                        int count = playerManagerref.activePlayerArray_count;

                        // Unlock all characters.
                        for (int i = 0; i < count; i++)
                        {
                            playerManagerref.activePlayerArray[i].SetSkillLevel(skillToUnlock, 0);
                        }
                    }
                }
            }

            // Show dialogue screen.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region W2MONOLITH_2
    /// <summary>
    /// Second W01 monolith station, with the same flow and the 02 keys, container and skills.
    /// </summary>
    public class Dialogue_W01_Monolith_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            // Get Dialogue Screen.
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            // Set Clouds.
            dScreen.addClouds = true;

            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Get host player.
                PlayerObj player = game.PlayerManager.hostPlayer;
                if (player != null)
                {
                    SkillType skillToUnlock = SkillType.None;

                    // Match station to set up all related portraits and texts.
                    switch (stageName)
                    {
                        case "Clue":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_2", 0.0f, true);
                            // Example: a "Clue" visit here sets W01_PromClue_02 on each active
                            // player and leaves W01_PromNote_02 untouched until a separate "Note"
                            // visit sets it.
                            skillToUnlock = SkillType.W01_PromClue_02;
                            break;

                        case "Note":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_02_Container", "", "", "LOC_ID_NAME_C_1");
                            dScreen.AddCentreDialogue("LOC_ID_ITEM_POPUP_ROSETTA_UNTRANSLATED", 0.0f, true);
                            skillToUnlock = SkillType.W01_PromNote_02;
                            break;

                        case "All":
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_2", 0.0f, true);
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_02_Container", "", "", "LOC_ID_NAME_C_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_NOTE_3", 0.0f, true);
                            break;

                        default:
                            break;
                    }

                    // Set up prom chat unlock.
                    if (skillToUnlock != SkillType.None)
                    {
                        // Get player manager.
                        PlayerManager playerManagerref = player.game.PlayerManager;
                        int count = playerManagerref.activePlayerArray_count;

                        // Unlock all characters.
                        for (int i = 0; i < count; i++)
                        {
                            playerManagerref.activePlayerArray[i].SetSkillLevel(skillToUnlock, 0);
                        }
                    }
                }
            }

            // Show dialogue screen.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region W2MONOLITH_1
    /// <summary>
    /// First W01 monolith station, with the same flow and the 01 keys, container and skills.
    /// </summary>
    public class Dialogue_W01_Monolith_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            // Get Dialogue Screen.
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();

            // Set Clouds.
            dScreen.addClouds = true;

            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Get host player.
                PlayerObj player = game.PlayerManager.hostPlayer;
                if (player != null)
                {
                    SkillType skillToUnlock = SkillType.None;

                    // Match station to set up all related portraits and texts.
                    switch (stageName)
                    {
                        case "Clue":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_1", 0.0f, true);
                            skillToUnlock = SkillType.W01_PromClue_01;
                            break;

                        case "Note":
                            // Set dialogue text.
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_01_Container", "", "", "LOC_ID_NAME_A_1");
                            // Every monolith's Note case uses this same untranslated popup key;
                            // the four stations differ only in the container sprite and the name
                            // key passed just above.
                            dScreen.AddCentreDialogue("LOC_ID_ITEM_POPUP_ROSETTA_UNTRANSLATED", 0.0f, true);
                            skillToUnlock = SkillType.W01_PromNote_01;
                            break;

                        case "All":
                            dScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_CLUE_1", 0.0f, true);
                            dScreen.SetPortraits("", "", "UI_PromFull_W01_Note_01_Container", "", "", "LOC_ID_NAME_A_1");
                            dScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W01_NOTE_1", 0.0f, true);
                            break;

                        default:
                            break;
                    }

                    // Set up prom chat unlock.
                    if (skillToUnlock != SkillType.None)
                    {
                        // Get player manager.
                        PlayerManager playerManagerref = player.game.PlayerManager;
                        int count = playerManagerref.activePlayerArray_count;

                        // Unlock all characters.
                        for (int i = 0; i < count; i++)
                        {
                            playerManagerref.activePlayerArray[i].SetSkillLevel(skillToUnlock, 0);
                        }
                    }
                }
            }

            // Show dialogue screen.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region END_HUB_1
    /// <summary>
    /// Three lines: a minitaur speaker on the right, the tank on the left, then the right side
    /// again. Both sprites stay filled from the second line on.
    /// </summary>
    public class Dialogue_BossMazeEnd_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_MinitaurMB_Sprite", "", "", "LOC_ID_NAME_MINITAUR_MB_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_BOSS_MAZE_END_1", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_MinitaurMB_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_BOSS_MAZE_END_2", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_MinitaurMB_Sprite", "", "", "LOC_ID_NAME_MINITAUR_MB_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_BOSS_MAZE_END_3", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region WALLFIGHT_WIN_01
    /// <summary>
    /// A single right-side line from the shield knight. Dialogue_WallFight_01 below uses the same
    /// sprite and name key with a different text key.
    /// </summary>
    public class Dialogue_WallFightWin_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_WALL_FIGHT_WIN_1", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion
    
    #region WALLFIGHT_01
    /// <summary>
    /// Same single-line shield-knight setup as Dialogue_WallFightWin_01, with the first wall-fight
    /// text key.
    /// </summary>
    public class Dialogue_WallFight_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_B_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_WALL_FIGHT_1", 0.0f, true);
            }            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion

    #region TURTLEFROMAFAR_01
    /// <summary>
    /// Five lines: the fighter on the left, two engineer lines on the right, then two tank lines on
    /// the left.
    /// </summary>
    public class Dialogue_TurtleFromAfar_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FROM_AFAR_1", 0.0f, true);
                dScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FROM_AFAR_2", 0.0f, true);
                // The right sprite changes from Read to Talk for this second engineer line and is
                // kept for the rest of the scene.
                dScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FROM_AFAR_3", 0.0f, true);
                // The left sprite switches from the fighter to the tank here, and the name key
                // moves with it into the fourth slot; the tank sprite then changes from Irritated
                // to Stern for the last line.
                dScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FROM_AFAR_4", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FROM_AFAR_5", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion

    #region KEYGATEINTRO_02
    /// <summary>
    /// Three lines: the key speaker on the right, then the engineer and the tank in turn on the
    /// left, with the key sprite kept in the right slot throughout. The text keys start at 3.
    /// </summary>
    public class Dialogue_KeyGateIntro_02 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_Key_Sprite", "", "", "LOC_ID_NAME_KEY_1_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_KEY_GATE_INTRO_3", 0.0f, true);
                dScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_Key_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_KEY_GATE_INTRO_4", 0.0f, true);
                dScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_Key_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_KEY_GATE_INTRO_5", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
    #endregion
    
    #region TURTLEDEATH_01
    /// <summary>
    /// Six lines, mostly right-side turtle lines with one left-side tank line in the middle. The
    /// text keys queued are 1, 2, 3, 4, 6 and 8.
    /// </summary>
    public class Dialogue_TurtleDeath_01 : IDialogueObj
    {
        // Methods
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen dScreen = game.ScreenManager.getDialogueScreen();
            {
                // Clear all dialogue.
                dScreen.ClearAllDialogue();
                // This is the only class in the file that calls DarkenPortraits. It calls it once,
                // after clearing and before any portraits or lines are set, so it runs before the
                // first line is queued.
                dScreen.DarkenPortraits(false, true, true);

                // Setup portraits.
                dScreen.SetPortraits("", "Portrait_TurtleWorry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_DEATH_1", 0.0f, true);
                // The turtle's sprite changes on almost every line (Worry, Talk, Half, Tongue),
                // while its name key stays the same.
                dScreen.SetPortraits("", "Portrait_TurtleTalk_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_DEATH_2", 0.0f, true);
                // Unlike most multi-speaker scenes here, the other side's sprite slot is emptied
                // whenever the speaker switches, so each line sets only the current speaker's
                // sprite.
                dScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
                dScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_DEATH_3", 0.0f, true);
                dScreen.SetPortraits("", "Portrait_TurtleTalk_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_DEATH_4", 0.0f, true);
                dScreen.SetPortraits("", "Portrait_TurtleHalf_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_DEATH_6", 0.0f, true);
                dScreen.SetPortraits("", "Portrait_TurtleTongue_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
                dScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_DEATH_8", 0.0f, true);
            }
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

    }
    #endregion
}
