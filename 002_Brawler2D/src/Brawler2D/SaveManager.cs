/*
 * Keeps player profiles, per-player control bindings, the game config and per-session stage stats
 * on disk, and moves profile data between the disk, an in-memory entry list and per-profile
 * dictionaries. Saving a profile runs SaveGame, which rebuilds a flat list of named, typed,
 * revision-tagged entries from a player object plus a list of stage-state strings, then
 * WriteToDisk writes their values in list order after a revision header. Loading runs the other
 * way: LoadGame makes sure that list is filled, LoadFromDisk reads values back into it in the same
 * order, and LoadGame copies it into the profile's dictionary before the typed Load methods push
 * values into the player. The entry list therefore also defines the binary file layout, so the
 * order of SaveToList calls has to match between writing and reading. InitializeGameFiles must run
 * before any profile call, and the config must be loaded before that because every path comes from
 * configFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Brawler2D
{
    /// <summary>
    /// All state is static and shared by every caller, so a save and a load running at the same
    /// time would both work on the same entry list and stage-state list.
    /// </summary>
    public static class SaveManager
    {
        /// <summary>
        /// Tags which value slot of a SaveData entry is used, and picks both the cast in SaveToList
        /// and the BinaryWriter or BinaryReader call used for that entry.
        /// </summary>
        public enum SimpleDataType { Bool, Byte, SByte, Int, Uint, Float, String };

        /// <summary>
        /// Fixes the size of the per-profile dictionary array, so valid profile indices run from 1
        /// to 6 and map to slots 0 to 5.
        /// </summary>
        public const byte MAX_PROFILES = 6;
        /// <summary>
        /// Base name of each profile file; profile 3 is stored as this name followed by "3.brdat"
        /// in the save directory, with a temp copy and a backup built from the same name.
        /// </summary>
        private const string SAVE_NAME = "profileData";
        /// <summary>
        /// Working record for the stage that is currently being logged; ResetStatsFile sets it to
        /// defaults and AddStatsFile appends it to the session list.
        /// </summary>
        public static StatsFileStruct statsFile;
        /// <summary>
        /// Holds every config value; LoadConfig fills it and SaveConfig writes it out, and its two
        /// directory fields supply every path built in this class.
        /// </summary>
        public static ConfigFileStruct configFile;

        /// <summary>
        /// One dictionary per profile slot, keyed by entry name, holding the last loaded values;
        /// stage states are stored in the same dictionary under the stage name.
        /// </summary>
        private static Dictionary<string, SaveData>[] m_saveDataDict;
        /// <summary>
        /// Shared entry list used as the schema for both writing and reading: SaveGame clears and
        /// refills it, and LoadFromDisk overwrites its values in place in the same order.
        /// </summary>
        private static List<SaveData> m_saveDataList;
        /// <summary>
        /// Stage states kept as strings made of the stage name with the state digits appended;
        /// SaveGame fills it for writing and LoadFromDisk fills it for LoadGame to parse.
        /// </summary>
        private static List<string> m_stageStateList;
        /// <summary>
        /// Created at declaration, unlike the other lists, so stats can be logged before
        /// InitializeGameFiles runs.
        /// </summary>
        private static List<StatsFileStruct> m_statsList = new List<StatsFileStruct>();

        /// <summary>
        /// Set only by InitializeGameFiles; every call that reaches the player manager or screen
        /// manager depends on it being set first.
        /// </summary>
        private static GameController m_game = null;

        /// <summary>
        /// Writes each logged stats record as one tab-separated line to a new text file in the
        /// config directory; with nothing logged it prints a message and creates no file.
        /// </summary>
        public static void SaveSessionStats()
        {
            if (m_statsList.Count < 1)
            {
                Console.WriteLine("Cannot save level stats.  No stats have been logged.");
                return;
            }

            Console.WriteLine("Saving level stats file");
            // The en-US culture with a fixed pattern keeps the timestamp in the file name the same
            // whatever the machine's culture is.
            CultureInfo ci = new CultureInfo("en-US", false);
            ci.NumberFormat.CurrencyDecimalSeparator = ".";
            // The pattern has one-second resolution, so two calls within the same second build the
            // same file name and the second call overwrites the first file.
            String time = DateTime.Now.ToString("dd_MM_yyyy__HH_mm_ss", ci);



            //Save STATS file
            String saveLocation = configFile.configSaveDirectory;

            // Reading the last character needs a non-empty directory string; a separator is
            // appended only when neither slash is already there.
            char c = saveLocation[saveLocation.Length - 1];
            if (c != '\\' && c != '/')
                saveLocation += '/';

            //SAVE: Check if this directory exists
            bool pathIsThere = Directory.Exists(saveLocation);

            //If not, create it, including needed subdirectories.
            if (!pathIsThere)
                Directory.CreateDirectory(saveLocation);

            // The final path is the directory, then "SessionStats_", the timestamp and ".txt".
            saveLocation += "SessionStats_" + time + ".txt";

            // Opened with append set to false, so an existing file with the same name is
            // truncated.
            StreamWriter streamWriter = new StreamWriter(saveLocation, false);

            try
            {
                //update statsList to hold latest stats
                foreach (StatsFileStruct stats in m_statsList)
                {
                    // Column order is stage fields first, then seven columns each for tank,
                    // engineer, fighter and sniper; a reader of these files depends on that order,
                    // and every line ends with a trailing tab.
                    string toWrite = "";

                    toWrite += stats.nameOfStage+"\t";
                    toWrite += stats.timeSpentInStage+"\t";
                    toWrite += stats.goldGainedInStage+"\t";
                    toWrite += stats.goldFromEndChest+"\t";
                    toWrite += stats.beatStage+"\t";

                    toWrite += stats.tankName+"\t";
                    toWrite += stats.tankLvl+"\t";
                    toWrite += stats.tankDmg+"\t";
                    toWrite += stats.tankGold+"\t";
                    toWrite += stats.tankMasteryLvl+"\t";
                    toWrite += stats.tankTotalGold+"\t";
                    toWrite += stats.tankTotalTime+"\t";

                    toWrite += stats.engineerName+"\t";
                    toWrite += stats.engineerLvl+"\t";
                    toWrite += stats.engineerDmg+"\t";
                    toWrite += stats.engineerGold+"\t";
                    toWrite += stats.engineerMasteryLvl+"\t";
                    toWrite += stats.engineerTotalGold + "\t";
                    toWrite += stats.engineerTotalTime+"\t";

                    toWrite += stats.fighterName+"\t";
                    toWrite += stats.fighterLvl+"\t";
                    toWrite += stats.fighterDmg+"\t";
                    toWrite += stats.fighterGold+"\t";
                    toWrite += stats.fighterMasteryLvl + "\t";
                    toWrite += stats.fighterTotalGold + "\t";
                    toWrite += stats.fighterTotalTime+"\t";

                    toWrite += stats.sniperName+"\t";
                    toWrite += stats.sniperLvl+"\t";
                    toWrite += stats.sniperDmg+"\t";
                    toWrite += stats.sniperGold+"\t";
                    toWrite += stats.sniperMasteryLvl+"\t";
                    toWrite += stats.sniperTotalGold+"\t";
                    toWrite += stats.sniperTotalTime+"\t";

                    // One line per logged record, in the order they were added by AddStatsFile.
                    streamWriter.WriteLine(toWrite);
                }
                // Close already releases the writer; the finally block still disposes it when a
                // write throws part-way through the loop.
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Dispose();
            }
        }
        /// <summary>
        /// Appends the current statsFile to the session list; SaveSessionStats writes nothing until
        /// this has been called at least once.
        /// </summary>
        public static void AddStatsFile()
        {
            // add this file to the statsList
            m_statsList.Add(statsFile);
        }
        /// <summary>
        /// Sets every stage and class field back to "N/A", zero or false so the next stage starts
        /// from a blank record; it does not touch the list already collected.
        /// </summary>
        public static void ResetStatsFile()
        {
            //reset statsFile
            statsFile.nameOfStage = "N/A";
            statsFile.goldGainedInStage = 0;
            statsFile.goldFromEndChest = 0;
            statsFile.timeSpentInStage = 0;
            statsFile.beatStage = false;

            statsFile.engineerName = "N/A";
            statsFile.tankName = "N/A";
            statsFile.fighterName = "N/A";
            statsFile.sniperName = "N/A";

            statsFile.engineerDmg = 0;
            statsFile.tankDmg = 0;
            statsFile.fighterDmg = 0;
            statsFile.sniperDmg = 0;

            statsFile.engineerLvl = 0;
            statsFile.fighterLvl = 0;
            statsFile.sniperLvl = 0;
            statsFile.tankLvl = 0;

            statsFile.tankGold = 0;
            statsFile.sniperGold = 0;
            statsFile.engineerGold = 0;
            statsFile.fighterGold = 0;

            statsFile.tankMasteryLvl = 0;
            statsFile.engineerMasteryLvl = 0;
            statsFile.fighterMasteryLvl = 0;
            statsFile.sniperMasteryLvl = 0;

            statsFile.tankTotalGold = 0;
            statsFile.sniperTotalGold=0;
            statsFile.engineerTotalGold=0;
            statsFile.fighterTotalGold=0;

            statsFile.tankTotalTime=0;
            statsFile.sniperTotalTime=0;
            statsFile.engineerTotalTime=0;
            statsFile.fighterTotalTime=0;
        }
        /// <summary>
        /// Empties the session list, after which SaveSessionStats logs a message and returns
        /// without writing.
        /// </summary>
        public static void ClearStatsList()
        {
            m_statsList.Clear();
        }


        /// <summary>
        /// Joins the directory and file name with no separator, so the result matches the path
        /// SaveControls writes only when saveDirectory already ends in a slash, as the default
        /// value does.
        /// </summary>
        public static bool ControlProfileExists(int profileIndex)
        {
            string fileName = configFile.saveDirectory + "profile" + profileIndex + "ControlConfig.ini";
            return File.Exists(fileName);
        }
        /// <summary>
        /// Rewrites the player's control file in an ini-like layout: gamepad buttons with a
        /// "button_" prefix, then stick and rumble settings, then keys with "key_" and mouse
        /// buttons with "mouse_", each as action=value.
        /// </summary>
        public static void SaveControls(PlayerObj player)
        {
            Console.WriteLine("Saving Control file");

            int profileIndex = player.profileIndex;
            string saveLocation = configFile.saveDirectory;

            char c = saveLocation[saveLocation.Length - 1];
            if (c != '\\' && c != '/')
                saveLocation += '/';

            //SAVE: Check if this directory exists
            bool pathIsThere = Directory.Exists(saveLocation);

            //If not, create it, including needed subdirectories.
            if (!pathIsThere)
                Directory.CreateDirectory(saveLocation);

            StreamWriter streamWriter = null;
            // The file is named from the player's profile index, so each profile slot owns one
            // control file, for example "profile2ControlConfig.ini" for index 2.
            saveLocation += "profile" + profileIndex + "ControlConfig.ini";

            // If the file already exists, delete it
            streamWriter = new StreamWriter(saveLocation, false);

            try
            {
                streamWriter.WriteLine("[Gamepad Controls]");
                // Enum names are written with ToString so LoadControls can turn them back with
                // Enum.Parse; renaming an action or button enum member would make older files fail
                // to parse.
                foreach (KeyValuePair<PlayerAction, Microsoft.Xna.Framework.Input.Buttons> entry in player.inputMap.buttonDict)
                {
                    streamWriter.WriteLine("button_" + entry.Key.ToString() + "=" + entry.Value.ToString());
                }

                // The dead zone uses default float formatting, while LoadControls parses it with
                // the culture passed in; both must use the same decimal separator for the value to
                // load.
                streamWriter.WriteLine("deadZone=" + player.inputMap.radialDeadZone);
                streamWriter.WriteLine("disableRumble=" + player.inputMap.disableRumble);
                streamWriter.WriteLine("gamepadIcon=" + player.gamepadIconName);

                streamWriter.WriteLine();
                streamWriter.WriteLine();

                streamWriter.WriteLine("[Keyboard Controls]");
                foreach (KeyValuePair<PlayerAction, Microsoft.Xna.Framework.Input.Keys> entry in player.inputMap.keysDict)
                {
                    streamWriter.WriteLine("key_" + entry.Key.ToString() + "=" + entry.Value.ToString());
                }

                streamWriter.WriteLine();

                // Mouse bindings follow the keyboard section after a blank line; section headers
                // and blank lines hold no "=", so the loader skips them.
                foreach (KeyValuePair<PlayerAction, Microsoft.Xna.Framework.Input.MouseButton> entry in player.inputMap.mouseDict)
                {
                    streamWriter.WriteLine("mouse_" + entry.Key.ToString() + "=" + entry.Value.ToString());
                }
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Dispose();
            }
        }
        /// <summary>
        /// Reads the control file line by line and applies each binding to the player; if the file
        /// is missing or any line fails to parse, the catch installs default keys and buttons and
        /// writes a new file.
        /// </summary>
        public static void LoadControls(PlayerObj player, CultureInfo ci)
        {
            Console.WriteLine("Loading Control file");

            try
            {
                int profileIndex = player.profileIndex;
                string saveLocation = configFile.saveDirectory;

                char c = saveLocation[saveLocation.Length - 1];
                if (c != '\\' && c != '/')
                    saveLocation += '/';

                saveLocation += "profile" + profileIndex + "ControlConfig.ini";

                // Opened inside the outer try, so a missing file lands in the catch below and
                // triggers the defaults.
                StreamReader sr = new StreamReader(saveLocation);

                try
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines without "=" are skipped, which covers the section headers and
                        // blank lines SaveControls writes.
                        int equalSignIndex = line.IndexOf("=");

                        if (equalSignIndex != -1)
                        {
                            string entry = line.Substring(0, equalSignIndex);
                            string value = line.Substring(equalSignIndex + 1);

                            // An underscore in the key part marks a device binding such as
                            // "key_Jump"; keys without one are plain settings such as "deadZone".
                            int deviceIndex = entry.IndexOf("_");

                            if (deviceIndex != -1)
                            {
                                string entryString = entry.Substring(deviceIndex + 1);
                                // Taking the prefix from the whole line gives the same text as
                                // taking it from entry, since entry is the start of the line; for
                                // "mouse_Attack=LeftButton" it yields "mouse".
                                string deviceString = line.Substring(0, deviceIndex);

                                // Enum.Parse throws on an unknown action name, which aborts the
                                // rest of the file and falls into the default-controls catch.
                                PlayerAction action = (PlayerAction)Enum.Parse(typeof(PlayerAction), entryString);
                                switch (deviceString)
                                {
                                    case "button":
                                        Microsoft.Xna.Framework.Input.Buttons gamePadKey = (Microsoft.Xna.Framework.Input.Buttons)Enum.Parse(typeof(Microsoft.Xna.Framework.Input.Buttons), value);
                                        player.inputMap.AddInput(action, gamePadKey);
                                        break;
                                    case "key":
                                        Microsoft.Xna.Framework.Input.Keys keyPadKey = (Microsoft.Xna.Framework.Input.Keys)Enum.Parse(typeof(Microsoft.Xna.Framework.Input.Keys), value);
                                        player.inputMap.AddInput(action, keyPadKey);
                                        break;
                                    case "mouse":
                                        Microsoft.Xna.Framework.Input.MouseButton mouseButton = (Microsoft.Xna.Framework.Input.MouseButton)Enum.Parse(typeof(Microsoft.Xna.Framework.Input.MouseButton), value);
                                        player.inputMap.AddInput(action, mouseButton);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // Unknown setting names fall to the default case and are ignored
                                // rather than treated as errors.
                                switch (entry)
                                {
                                    case "deadZone":
                                        // NumberStyles.Any with the given culture accepts that
                                        // culture's separators; a file written with a different
                                        // separator fails here and sends loading to the catch.
                                        player.inputMap.radialDeadZone = float.Parse(value, NumberStyles.Any, ci);
                                        break;
                                    case "gamepadIcon":
                                        player.gamepadIconName = value;
                                        break;
                                    case "disableRumble":
                                        player.inputMap.disableRumble = bool.Parse(value);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    sr.Close();
                }
                finally
                {
                    if (sr != null)
                        sr.Dispose();
                }
            }
            catch
            {
                // Reached for any exception from opening or parsing, not only a missing file; the
                // new file is written from the defaults set on the next two lines.
                Console.WriteLine("Controls File Not Found. Creating Default Controls File.");
                PlayerObj.InitializeDefaultKeys(player.inputMap);
                PlayerObj.InitializeDefaultButtons(player.inputMap);
                SaveControls(player);
            }
            finally
            {
                // Runs on every path, so input icons are rebuilt whether the bindings came from
                // the file or from the defaults.
                player.InitializeInputIcons();
            }
        }
        /// <summary>
        /// Deletes the control file only when it exists, using the same directly joined path as
        /// ControlProfileExists.
        /// </summary>
        public static void DeleteControlsProfile(int profileIndex)
        {
            if (ControlProfileExists(profileIndex))
            {
                //Are you sure?
                string fileName = configFile.saveDirectory + "profile" + profileIndex + "ControlConfig.ini";
                File.Delete(fileName);
            }
        }


        /// <summary>
        /// Checks for the profile file itself; the temp and backup copies are not counted.
        /// </summary>
        public static bool ProfileExists(int profileIndex)
        {
            string fileName = configFile.saveDirectory + SAVE_NAME + profileIndex + ".brdat";
            return File.Exists(fileName);
        }
        /// <summary>
        /// A profile counts as taken when the player manager has a player bound to that index,
        /// whether or not a file exists.
        /// </summary>
        public static bool ProfileTaken(int profileIndex)
        {
            return m_game.PlayerManager.GetPlayerAtProfileIndex(profileIndex, true) != null;
        }
        public static bool ProfileLoaded(int profileIndex)
        {
            // Needs both a file on disk and a non-empty dictionary for the slot; profileIndex
            // outside 1 to 6 makes the array index throw.
            return ProfileExists(profileIndex) && m_saveDataDict[profileIndex - 1].Count > 0;
        }
        /// <summary>
        /// Deletes only the main profile file; the "_BACKUP" copy made by WriteToDisk is left in
        /// place.
        /// </summary>
        public static void DeleteProfile(int profileIndex)
        {
            if (ProfileExists(profileIndex))
            {
                //Are you sure?
                string fileName = configFile.saveDirectory + SAVE_NAME + profileIndex + ".brdat";
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Rebuilds the shared entry list and stage-state list from a player, then writes them when
        /// writeToDisk is true; LoadGame and LoadFromDisk also call it with writeToDisk false just
        /// to fill the list. Index zero, negatives and replay playback return at once without
        /// changing anything.
        /// </summary>
        public static void SaveGame(int profileIndex, bool writeToDisk = true, bool corruptedFile = false, string corruptionText = "CORRUPTED FILE", PlayerObj forcedPlayer = null)
        {
            //Dont save a profile used for input when a recording is playing
            if (profileIndex <= 0 || Recording.replay) { return; }

            // Player choice runs in this order: forcedPlayer if given, otherwise the player bound
            // to the profile index, then the player at index 0 for in-memory builds, and finally
            // the marker case below replaces it.
            PlayerObj player = null;

            if (forcedPlayer != null)
                player = forcedPlayer;
            else
                player = m_game.PlayerManager.GetPlayerAtProfileIndex(profileIndex, true);

            // Only an in-memory build may fall back to player 0; a real write with no player
            // throws so nothing is written under the wrong profile.
            if (player == null)
            {
                // if we arent saving to the disk, save to player 0 instead
                if (!writeToDisk)
                    player = m_game.PlayerManager.GetPlayerAtPlayerIndex(0);
                else
                {
                    //Cant save a player that isnt there?
                    throw new System.Exception("Cannot save player at index: " + profileIndex + ".  No player found");
                }
            }

            // For a damaged or newer file, the data comes from the first inactive player, renamed
            // to the marker text, so the list still has a full set of entries for LoadGame to
            // copy.
            if (corruptedFile)
            {
                player = m_game.PlayerManager.getFirstNonActivePlayer();
                player.playerName = corruptionText;
            }

            // The autosave animation plays only for a normal write to disk that was not given a
            // forced player.
            if (!corruptedFile)
            {
                if (writeToDisk)
                {
                    if (forcedPlayer == null)
                    {
                        m_game.ScreenManager.PlayAutoSaveAnimation();
                    }
                }
            }

            // Clearing first means every SaveGame call produces the complete list from scratch, so
            // entries are never duplicated across calls.
            m_saveDataList.Clear();

            //Check for bad data
            if (!corruptedFile)
            {
                // Blocks the two marker names from ever being written as a real player name; a
                // marker name on a normal save throws before the list is filled.
                if (player.playerName == "CORRUPTED FILE" || player.playerName == "VERSION MISMATCH")
                {
                    throw new Exception("ERROR: Somehow the player name is changing to CORRUPTED FILE");
                }
            }

            //rev0
            SaveToList("playerName", player.playerName, SimpleDataType.String, 0);
            // Each SaveToList call adds one entry at the end of the list, and that position is its
            // place in the file, so a new entry must go in the same position for writing and
            // reading.
            SaveToList("gold", player.goldCollected, SimpleDataType.Int, 0);
            SaveToList("storyProgress", player.GetStoryProgress(), SimpleDataType.Float, 0);
            SaveToList("mapObjectiveTextIndex", player.mapObjectiveTextIndex, SimpleDataType.Byte, 0);
            SaveToList("currentMap", player.currentMap, SimpleDataType.String, 0);
            SaveToList("currentStage", player.currentStage, SimpleDataType.String, 0);
            SaveToList("numBaseCampVisits", player.numBaseCampVisits, SimpleDataType.Int, 0);
            SaveToList("skillTreeTutComplete", player.skillTreeTutorialComplete, SimpleDataType.Bool, 0);
            SaveToList("equipmentTutComplete", player.equipmentTutorialComplete, SimpleDataType.Bool, 0);
            SaveToList("treasuryTutComplete", player.treasuryTutorialComplete, SimpleDataType.Bool, 0);
            SaveToList("newGameIntroComplete", player.newGameIntroComplete, SimpleDataType.Bool, 0);
            SaveToList("demoCompleted", player.demoCompleted, SimpleDataType.Bool, 0);

            //rev2
            int rev2 = 2;
            SaveToList("warmongerTutorialComplete", player.warmongerTutorialComplete, SimpleDataType.Bool, rev2);
            SaveToList("masteryTutorialComplete", player.masteryTutorialComplete, SimpleDataType.Bool, rev2);
            SaveToList("act1Seen", player.act1Seen, SimpleDataType.Bool, rev2);
            SaveToList("act2Seen", player.act2Seen, SimpleDataType.Bool, rev2);
            SaveToList("act3Seen", player.act3Seen, SimpleDataType.Bool, rev2);
            SaveToList("act4Seen", player.act4Seen, SimpleDataType.Bool, rev2);
            SaveToList("act5Seen", player.act5Seen, SimpleDataType.Bool, rev2);
            SaveToList("act6Seen", player.act6Seen, SimpleDataType.Bool, rev2);
            SaveToList("act7Seen", player.act7Seen, SimpleDataType.Bool, rev2);
            SaveToList("act8Seen", player.act8Seen, SimpleDataType.Bool, rev2);
            SaveToList("act9Seen", player.act9Seen, SimpleDataType.Bool, rev2);
            SaveToList("act10Seen", player.act10Seen, SimpleDataType.Bool, rev2);

            //rev3
            int rev3 = 3;
            // The revision number tells LoadFromDisk to skip an entry when the file's header
            // revision is lower; for a file with header 2, every rev3 entry and later is skipped
            // and keeps its value from the in-memory list.
            SaveToList("newGamePlusCount", player.newGamePlusCount, SimpleDataType.Byte, rev3);
            List<int> enemies = player.numEnemiesKilledList;
            int numEnemies = enemies.Count;
            // The enemy count is stored before the per-enemy values, so LoadGame knows how many
            // "enemyKilledType" keys to read back, for example keys 0 to 4 when the count is 5.
            SaveToList("numEnemiesCount", numEnemies, SimpleDataType.Int, rev3);
            for (int i = 0; i < numEnemies; i++)
                SaveToList("enemyKilledType" + i, enemies[i], SimpleDataType.Int, rev3);
            // Enum values are cast to byte here because SaveToList unboxes the object as the
            // declared type; passing a value boxed as another type would throw an
            // InvalidCastException.
            SaveToList("dialogueDisplayType", (byte)player.dialogueDisplayType, SimpleDataType.Byte, rev3);
            SaveToList("enableEasyMode", player.enableEasyMode, SimpleDataType.Bool, rev3);
            SaveToList("enablePromNoteHints", player.enablePromNoteHints, SimpleDataType.Bool, rev3);
            SaveToList("allowSameClass", player.allowSameClass, SimpleDataType.Bool, rev3);
            SaveToList("sameClassVisible", player.sameClassVisible, SimpleDataType.Bool, rev3);
            SaveToList("disableArrowIndicators", player.disableArrowIndicators, SimpleDataType.Bool, rev3);
            SaveToList("enableColorBlindMode", player.enableColorBlindMode, SimpleDataType.Bool, rev3);

            int rev4 = 4;
            SaveToList("promNoteTutorialComplete", player.promNoteTutorialComplete, SimpleDataType.Bool, rev4);

            int rev7 = 7;
            SaveToList("END_FALSE", player.END_FALSE, SimpleDataType.Bool, rev7);
            SaveToList("CAVE_ENTER", player.CAVE_ENTER, SimpleDataType.Bool, rev7);
            SaveToList("END_TRUE", player.END_TRUE, SimpleDataType.Bool, rev7);
            SaveToList("END_DECISION", player.END_DECISION, SimpleDataType.Bool, rev7);
            SaveToList("END_TWO", player.END_TWO, SimpleDataType.Bool, rev7);
            SaveToList("COMBO_AIR_CRIT", player.COMBO_AIR_CRIT, SimpleDataType.Bool, rev7);

            int rev8 = 8;
            SaveToList("warmongerSpeech2", player.warmongerSpeech2Complete, SimpleDataType.Bool, rev8);

            int rev9 = 9;
            SaveToList("easyModeTutorialComplete", player.easyModeTutorialComplete, SimpleDataType.Bool, rev9);

            int rev10 = 10;
            SaveToList("totalTimePlayed", player.totalTimePlayed, SimpleDataType.Float, rev10);
            SaveToList("totalGoldCollected", player.totalGoldCollected, SimpleDataType.Int, rev10);

            int rev11 = 11;
            SaveToList("discountTutorialComplete", player.discountTutorialComplete, SimpleDataType.Bool, rev11);

            int rev12 = 12;
            SaveToList("skillTreeUnlocked", player.skillTreeUnlocked, SimpleDataType.Bool, rev12);

            int rev13 = 13;
            SaveToList("reviveTutorialComplete", player.reviveTutorialComplete, SimpleDataType.Bool, rev13);

            int rev14 = 14;
            SaveToList("enableDeafMode", player.enableDeafMode, SimpleDataType.Bool, rev14);

            // Class types 1 to 4 are stored here, each with a total upgrade count and four
            // equipment slots numbered 0 to 3.
            for (int i = 1; i < 5; i++)
            {
                SaveToList("playerTotalSkillLevel" + i, player.GetTotalUpgradePtsUsed((ClassType)i), SimpleDataType.Int, 0);

                for (int j = 0; j < 4; j++)
                {
                    // String concatenation runs left to right, so class 2 slot 3 becomes
                    // "playerEquipSlot23" and not "playerEquipSlot5"; the load loop builds the
                    // same keys.
                    SaveToList("playerEquipSlot" + i + j, (byte)player.GetEquippedEquipment((ClassType)i, (EquipmentSlotType)j), SimpleDataType.Byte, 0);
                }
            }

            // Skill types 2 to 179 are stored, 178 entries in all, as signed bytes so the value -1
            // set by ResetStats survives the round trip.
            for (int i = 2; i < 180; i++)
            {
                SaveToList("playerSkillLevel" + i, player.GetSkillLevel((SkillType)i), SimpleDataType.SByte, 0);
            }

            // Equipment types 1 to 64 are stored twice, once as a state byte here and once as
            // mastery points in the next loop, matching the two load loops in LoadGame.
            for (int i = 1; i < 65; i++)
            {
                SaveToList("playerEquipmentLevel" + i, (byte)player.GetEquipmentState((EquipmentType)i), SimpleDataType.Byte, 0);
            }
            for (int i = 1; i < 65; i++)
            {
                SaveToList("playerMasteryLevel" + i, player.GetCurrentMasteryPoints((EquipmentType)i), SimpleDataType.Int, 0);
            }

            //Save StageState
            m_stageStateList.Clear();
            // Stage states go to a separate list rather than the entry list, so the number of
            // stages can differ between builds without shifting the entry layout.
            List<String> levelNames = m_game.ScreenManager.stageNameList;
            int stageCount = levelNames.Count;
            for (int i = 0; i < stageCount; i++)
            {
                string name = levelNames[i];
                // The state byte is written as decimal text after the name, so stage "Stage_A" in
                // state 2 becomes "Stage_A2"; LoadGame reads back only the last character, so this
                // round trip holds only while states stay below 10.
                m_stageStateList.Add(name + ((byte)player.GetStageState(name)).ToString());
            }

            // With writeToDisk false the method ends here, leaving the filled list in memory for
            // LoadFromDisk or the marker path.
            if (writeToDisk)
            {
                WriteToDisk(profileIndex);
                Console.WriteLine("Game saved successfully.");
            }
        }
        /// <summary>
        /// Reads a profile file into the slot's dictionary and, unless saveToPlayer is false,
        /// copies every value into the bound player; a missing file returns with nothing changed.
        /// </summary>
        public static void LoadGame(int profileIndex, bool saveToPlayer = true)
        {
            if (!ProfileExists(profileIndex))
                return;

            // LoadFromDisk reads values into whatever entries the shared list already has, so the
            // list is first filled by an in-memory SaveGame; once slot 1 has loaded data this step
            // is skipped and the list left by earlier calls is used.
            if (!ProfileLoaded(1))
            {
                SaveGame(1, false, false, "CORRUPTED FILE");
            }

            // The dictionary object stays in the array and is cleared and refilled, so no slot is
            // ever left null.
            Dictionary<string, SaveData> dict = m_saveDataDict[profileIndex - 1];

            m_stageStateList.Clear();
            dict.Clear();
            // On a damaged or mismatched file this call does not throw; it fills the list through
            // the marker path instead, so the loops below still run.
            LoadFromDisk(profileIndex);
            foreach (SaveData data in m_saveDataList)
            {
                // Dictionary.Add throws on a repeated key, so every SaveToList entry name must be
                // unique.
                dict.Add(data.entryName, data);
            }

            //must load this after we've populated the main dictionary
            foreach (string value in m_stageStateList)
            {
                string stageName = value;
                // The last character is the state digit and the rest is the name: "Stage_A2" gives
                // state 2 and name "Stage_A".
                byte stageState = byte.Parse(stageName.Substring(stageName.Length - 1), m_game.cultureInfo);
                stageName = stageName.Substring(0, stageName.Length - 1);
                SaveData stageStateData = new SaveData();
                stageStateData.entryName = stageName;
                stageStateData.valByte = stageState;
                stageStateData.simpleValueType = SimpleDataType.Byte;

                // Stage names share the dictionary with player entries, so a stage named like an
                // entry, or repeated in the file, replaces the earlier value and prints the
                // warning.
                if (!dict.ContainsKey(stageName))
                    dict.Add(stageName, stageStateData);
                else
                {
                    dict[stageName] = stageStateData;
                    Console.WriteLine("WARNING: Duplicate value for stage state: " + stageName + "found.  Replacing entry save data");
                }
            }

            //Now apply it AFTER we've updated everything, safety in case CorruptedFile is thrown
            if (saveToPlayer)
            {
                //Load data into hero
                PlayerObj player = m_game.PlayerManager.GetPlayerAtProfileIndex(profileIndex, true);
                // When applying values, a missing player throws, but by then the dictionary
                // already holds the loaded data.
                if (player == null)
                {
                    //Cant save a player that isnt there?
                    throw new Exception("Cannot load player at index: " + profileIndex + ".  No player found");
                }

                // Each typed Load call throws KeyNotFoundException when the key is missing, so
                // every key read here must have been added by SaveGame.
                player.playerName = LoadString(profileIndex, "playerName");
                player.goldCollected = LoadInt(profileIndex, "gold");
                player.mapObjectiveTextIndex = LoadByte(profileIndex, "mapObjectiveTextIndex");
                player.currentMap = LoadString(profileIndex, "currentMap");
                player.currentStage = LoadString(profileIndex, "currentStage");
                player.numBaseCampVisits = LoadInt(profileIndex, "numBaseCampVisits");
                player.skillTreeTutorialComplete = LoadBool(profileIndex, "skillTreeTutComplete");
                player.equipmentTutorialComplete = LoadBool(profileIndex, "equipmentTutComplete");
                player.treasuryTutorialComplete = LoadBool(profileIndex, "treasuryTutComplete");
                player.newGameIntroComplete = LoadBool(profileIndex, "newGameIntroComplete");
                player.demoCompleted = LoadBool(profileIndex, "demoCompleted");
                player.warmongerTutorialComplete = LoadBool(profileIndex, "warmongerTutorialComplete");
                player.masteryTutorialComplete = LoadBool(profileIndex, "masteryTutorialComplete");
                player.act1Seen = LoadBool(profileIndex, "act1Seen");
                player.act2Seen = LoadBool(profileIndex, "act2Seen");
                player.act3Seen = LoadBool(profileIndex, "act3Seen");
                player.act4Seen = LoadBool(profileIndex, "act4Seen");
                player.act5Seen = LoadBool(profileIndex, "act5Seen");
                player.act6Seen = LoadBool(profileIndex, "act6Seen");
                player.act7Seen = LoadBool(profileIndex, "act7Seen");
                player.act8Seen = LoadBool(profileIndex, "act8Seen");
                player.act9Seen = LoadBool(profileIndex, "act9Seen");
                player.act10Seen = LoadBool(profileIndex, "act10Seen");
                player.newGamePlusCount = LoadByte(profileIndex, "newGamePlusCount");
                player.promNoteTutorialComplete = LoadBool(profileIndex, "promNoteTutorialComplete");
                player.END_FALSE = LoadBool(profileIndex, "END_FALSE");
                player.CAVE_ENTER = LoadBool(profileIndex, "CAVE_ENTER");
                player.END_TRUE = LoadBool(profileIndex, "END_TRUE");
                player.END_DECISION = LoadBool(profileIndex, "END_DECISION");
                player.END_TWO = LoadBool(profileIndex, "END_TWO");
                player.COMBO_AIR_CRIT = LoadBool(profileIndex, "COMBO_AIR_CRIT");
                player.warmongerSpeech2Complete = LoadBool(profileIndex, "warmongerSpeech2");
                player.easyModeTutorialComplete = LoadBool(profileIndex, "easyModeTutorialComplete");
                player.totalTimePlayed = LoadFloat(profileIndex, "totalTimePlayed");
                player.totalGoldCollected = LoadInt(profileIndex, "totalGoldCollected");

                player.discountTutorialComplete = LoadBool(profileIndex, "discountTutorialComplete");
                player.skillTreeUnlocked = LoadBool(profileIndex, "skillTreeUnlocked");
                player.reviveTutorialComplete = LoadBool(profileIndex, "reviveTutorialComplete");
                player.enableDeafMode = LoadBool(profileIndex, "enableDeafMode");

                // The saved count decides how many per-enemy keys are read, matching the loop in
                // SaveGame that wrote them.
                int numEnemies = LoadInt(profileIndex, "numEnemiesCount");
                for (int i = 0; i < numEnemies; i++)
                {
                    player.SetNumEnemiesKilled(i, LoadInt(profileIndex, "enemyKilledType" + i), false);
                }
                player.dialogueDisplayType = (DialogueDisplayType)LoadByte(profileIndex, "dialogueDisplayType");
                player.enableEasyMode = LoadBool(profileIndex, "enableEasyMode");
                player.enablePromNoteHints = LoadBool(profileIndex, "enablePromNoteHints");
                player.allowSameClass = LoadBool(profileIndex, "allowSameClass");
                player.sameClassVisible = LoadBool(profileIndex, "sameClassVisible");
                player.disableArrowIndicators = LoadBool(profileIndex, "disableArrowIndicators");
                player.enableColorBlindMode = LoadBool(profileIndex, "enableColorBlindMode");

                // Uses the same class 1 to 4 and slot 0 to 3 key pattern as SaveGame; the slot
                // byte is cast to an equipment type and equipped on that class.
                for (int i = 1; i < 5; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        player.EquipEquipment((ClassType)i, (EquipmentType)LoadByte(profileIndex, "playerEquipSlot" + i + j));
                    }
                }

                // Skill levels are set before UpdateAllClassLevels so the recalculation sees every
                // loaded level.
                for (int i = 2; i < 180; i++)
                {
                    player.SetSkillLevel((SkillType)i, LoadSByte(profileIndex, "playerSkillLevel" + i));
                }
                player.UpdateAllClassLevels();

                // Equipment states and mastery points are applied in two passes over types 1 to
                // 64, in the same order they were saved.
                for (int i = 1; i < 65; i++)
                {
                    player.SetEquipmentState((EquipmentType)i, (EquipmentState)LoadByte(profileIndex, "playerEquipmentLevel" + i), false);
                }
                for (int i = 1; i < 65; i++)
                {
                    player.SetMasteryPoints((EquipmentType)i, LoadInt(profileIndex, "playerMasteryLevel" + i), false);
                }

                //Load Stage State
                List<String> levelNames = m_game.ScreenManager.stageNameList;
                // Only stages in the current stage list are applied; stages kept in the file but
                // missing from the list stay in the dictionary and are ignored here.
                foreach (string stageName in levelNames)
                {
                    if (dict.ContainsKey(stageName))
                        player.SetStageState(stageName, (StageState)dict[stageName].valByte, true, false, false);
                    else
                        Console.WriteLine("Could not find " + stageName + " in stage data dict.  Could not update stage state for this entry.");
                }

                Console.WriteLine("Game loaded successfully.");
            }
        }
        /// <summary>
        /// Puts a player back to new-game values for every field that SaveGame stores, and also
        /// clears checkpoints, kill counts, equipment, masteries, dialogues and stage states.
        /// </summary>
        public static void ResetStats(PlayerObj player)
        {
            player.playerName = "";
            // A new profile starts with 100 gold and is placed at the intro stage on the first
            // world map.
            player.goldCollected = 100;
            player.mapObjectiveTextIndex = 0;
            player.currentStage = "Cutscene_W01_GameIntro_01";
            player.currentMap = "Map_World_01";
            player.numBaseCampVisits = 0;
            player.skillTreeTutorialComplete = false;
            player.equipmentTutorialComplete = false;
            player.treasuryTutorialComplete = false;
            player.masteryTutorialComplete = false;
            player.warmongerTutorialComplete = false;
            player.newGameIntroComplete = false;
            player.promNoteTutorialComplete = false;
            player.warmongerSpeech2Complete = false;
            player.easyModeTutorialComplete = false;
            player.discountTutorialComplete = false;
            player.skillTreeUnlocked = false;
            player.reviveTutorialComplete = false;
            player.act1Seen = false;
            player.act2Seen = false;
            player.act3Seen = false;
            player.act4Seen = false;
            player.act5Seen = false;
            player.act6Seen = false;
            player.act7Seen = false;
            player.act8Seen = false;
            player.act9Seen = false;
            player.act10Seen = false;
            player.loadLevelFromAct = false;
            player.newGamePlusCount = 0;
            player.dialogueDisplayType = DialogueDisplayType.PlayOnce;
            player.enableEasyMode = false;
            player.enablePromNoteHints = false;
            player.allowSameClass = false;
            player.sameClassVisible = false;
            player.disableArrowIndicators = false;
            player.enableColorBlindMode = false;
            player.enableDeafMode = false;

            player.END_FALSE = false;
            player.CAVE_ENTER = false;
            player.END_TRUE = false;
            player.END_DECISION = false;
            player.END_TWO = false;
            player.COMBO_AIR_CRIT = false;

            player.totalTimePlayed = 0;
            player.totalGoldCollected = 0;
            player.checkpointStageName = "";
            player.checkpointTransitionZoneTag = "";
            // Clearing the kill list means the next SaveGame writes a count of zero and no
            // per-enemy keys.
            player.ClearNumEnemiesKilledList();

            for (int i = 1; i < 5; i++)
            {
                player.RemoveAllEquippedEquipment((ClassType)i);
            }

            // Every skill from 2 to 179 is first set to 0, then classless skills may be set to -1
            // below.
            for (int i = 2; i < 180; i++)
            {
                player.SetSkillLevel((SkillType)i, 0);

                if (SkillEV.SkillData[i].classType == ClassType.None)
                {
                    // For a classless skill: with UNLOCK_ALL_ITEMS off it always becomes -1; with
                    // it on, only a negative cost makes it -1, so a cost of 0 or more leaves it at
                    // 0. SkillData is indexed by i, so it needs at least 180 entries.
                    if (!GlobalEV.UNLOCK_ALL_ITEMS || SkillEV.SkillData[i].cost < 0)
                        player.SetSkillLevel((SkillType)i, -1);
                }
            }

            // All 64 equipment types are marked not owned; the final argument differs from the
            // false passed during loading.
            for (int i = 1; i < 65; i++)
            {
                player.SetEquipmentState((EquipmentType)i, EquipmentState.NotOwned, true);
            }

            player.ResetAllStageStates();
            player.ResetMasteries();
            player.ClearDialoguesSeen();
            player.InitializeStats();
        }


        /// <summary>
        /// Must run after the config is loaded and before any profile call, because it stores the
        /// game reference, creates the lists and six dictionaries, and checks the save directory.
        /// </summary>
        public static void InitializeGameFiles(GameController game)
        {
            m_game = game;
            m_saveDataList = new List<SaveData>();
            m_stageStateList = new List<string>();
            // One dictionary per profile slot; an index above MAX_PROFILES makes every Load method
            // throw.
            m_saveDataDict = new Dictionary<string, SaveData>[MAX_PROFILES];
            for (int i = 0; i < MAX_PROFILES; i++)
                m_saveDataDict[i] = new Dictionary<string, SaveData>();

            // Uses configFile.saveDirectory, so the directory is created only if the config was
            // already loaded or set to its defaults.
            CheckDirectories();
        }

        /// <summary>
        /// Creates the save directory with any missing parent folders; it leaves an existing
        /// directory unchanged.
        /// </summary>
        private static void CheckDirectories()
        {
            String saveLocation = configFile.saveDirectory;
            bool pathIsThere = Directory.Exists(saveLocation);

            if (!pathIsThere)
                Directory.CreateDirectory(saveLocation);
        }

        /// <summary>
        /// Packs one value into a new SaveData, setting only the slot that matches dataType, and
        /// appends it to the shared list; the rest stay at their defaults.
        /// </summary>
        private static void SaveToList(string entryName, object value, SimpleDataType dataType, int revisionNumber = 0)
        {
            SaveData data = new SaveData();
            data.entryName = entryName;
            data.simpleValueType = dataType;
            data.revisionNumber = revisionNumber;
            // Each cast unboxes the object, so the value has to be boxed as exactly the declared
            // type; an int passed as Byte throws InvalidCastException.
            switch (dataType)
            {
                case SimpleDataType.Uint:
                    data.valUint = (uint)value;
                    break;
                case SimpleDataType.Byte:
                    // The enum branch takes the value through int before narrowing to byte; plain
                    // byte values take the else branch.
                    if (value is Enum)
                    {
                        int val = (int)value;
                        data.valByte = (byte)val;
                    }
                    else
                        data.valByte = (byte)value;
                    break;
                case SimpleDataType.SByte:
                    data.valSByte = (sbyte)value;
                    break;
                case SimpleDataType.Float:
                    data.valFloat = (float)value;
                    break;
                case SimpleDataType.Int:
                    data.valInt = (int)value;
                    break;
                case SimpleDataType.Bool:
                    data.valBool = (bool)value;
                    break;
                case SimpleDataType.String:
                    data.valString = (string)value;
                    break;
            }
            // Appending keeps the call order, which becomes the write order in WriteToDisk and the
            // read order in LoadFromDisk.
            m_saveDataList.Add(data);
        }
        /// <summary>
        /// Writes the shared entry list and stage-state list to a profile file through a temp file;
        /// the real file is replaced only after the temp file has been fully written.
        /// </summary>
        private static void WriteToDisk(int profileIndex)
        {
            string tempName = configFile.saveDirectory + "TEMP" + SAVE_NAME + profileIndex + ".brdat";
            string fileName = configFile.saveDirectory + SAVE_NAME + profileIndex + ".brdat";
            // The current file is copied to the backup name before writing starts, so the backup
            // always holds the previous save.
            string backupName = fileName + "_BACKUP";

            if (File.Exists(fileName))
            {
                File.Copy(fileName, backupName, true);
            }

            // Any failure shows a message box and returns normally instead of throwing; the real
            // file stays as it was unless the final copy had already started.
            try
            {
                //First write a temp file and then copy to the real file
                FileStream fileStream = File.Create(tempName);
                try
                {
                    BinaryWriter writer = new BinaryWriter(fileStream);
                    try
                    {
                        // The header is a 32-bit revision, 14, followed by three version bytes;
                        // LoadFromDisk reads them in the same order and uses the revision to
                        // choose which entries to read.
                        writer.Write(14u);
                        writer.Write((byte)1);
                        writer.Write((byte)0);
                        writer.Write((byte)3);
                        // Every entry is written whatever its revision, and only its value goes to
                        // the file; names, types and revisions live only in the list.
                        foreach (SaveData data in m_saveDataList)
                        {
                            string dataName = data.entryName;
                            SimpleDataType simpleType = data.simpleValueType;

                            object output = null;
                            // Strings go through BinaryWriter's length-prefixed form, which
                            // BinaryReader.ReadString reads back; the other types are written at
                            // fixed widths.
                            switch (simpleType)
                            {
                                case SimpleDataType.Bool:
                                    writer.Write(data.valBool);
                                    output = data.valBool;
                                    break;
                                case SimpleDataType.Byte:
                                    writer.Write(data.valByte);
                                    output = data.valByte;
                                    break;
                                case SimpleDataType.SByte:
                                    writer.Write(data.valSByte);
                                    output = data.valSByte;
                                    break;
                                case SimpleDataType.Int:
                                    writer.Write(data.valInt);
                                    output = data.valInt;
                                    break;
                                case SimpleDataType.Uint:
                                    writer.Write(data.valUint);
                                    output = data.valUint;
                                    break;
                                case SimpleDataType.Float:
                                    writer.Write(data.valFloat);
                                    output = data.valFloat;
                                    break;
                                case SimpleDataType.String:
                                    writer.Write(data.valString);
                                    output = data.valString;
                                    break;
                            }
                            if (GlobalEV.TRACE_SAVES)
                                Console.WriteLine("Saving Data - Name: " + dataName + ", Value: " + output.ToString() + ", Type: " + simpleType.ToString());
                        }

                        //separator
                        writer.Write("ENDOFPLAYERDATA");

                        //Write Stage State
                        byte stateCount = (byte)m_stageStateList.Count;
                        // The count is a single byte, so it wraps above 255: 300 stages would be
                        // written as 44 and only the first 44 names would follow.
                        writer.Write(stateCount);
                        for (int i = 0; i < stateCount; i++)
                        {
                            writer.Write(m_stageStateList[i]);
                        }
                        FileStream fileStreamRef;
                        if (GlobalEV.TRACE_SAVES)
                            Console.WriteLine("Saving Stage State Data");

                        // Flush(true) pushes the data through to the disk before the temp file is
                        // copied over the real file.
                        fileStreamRef = fileStream;
                        if (fileStreamRef != null)
                            fileStreamRef.Flush(true);
                        writer.Close();
                    }
                    finally
                    {
                        if (writer != null)
                            writer.Dispose();

                    }
                    fileStream.Close();
                }
                finally
                {
                    if (fileStream != null)
                        fileStream.Dispose();
                }
                // Reached only when every write succeeded; the copy overwrites the real profile
                // file with the finished temp file.
                File.Copy(tempName, fileName, true);
            }
            catch (Exception e)
            {
                // The error is shown to the player, not rethrown, so SaveGame still prints its
                // success message afterwards.
                MessageBox.Show("ERROR: Could not save game file to disk. Original error: " + e.Message);
            }
            finally
            {
                //Delete the temp file
                File.Delete(tempName);
            }
        }

        /// <summary>
        /// The typed Load methods read the slot dictionary with a 1-based profile index; each entry
        /// fills only its own type's field, so reading an entry through another type's method
        /// returns that field's default value.
        /// </summary>
        public static uint LoadUint(int profileIndex, string entryName)
        {
            return m_saveDataDict[profileIndex - 1][entryName].valUint;
        }
        public static int LoadInt(int profileIndex, string entryName)
        {
            return m_saveDataDict[profileIndex - 1][entryName].valInt;
        }
        public static byte LoadByte(int profileIndex, string entryName)
        {
            return m_saveDataDict[profileIndex - 1][entryName].valByte;
        }
        public static sbyte LoadSByte(int profileIndex, string entryName)
        {
            return m_saveDataDict[profileIndex - 1][entryName].valSByte;
        }
        public static float LoadFloat(int profileIndex, string entryName)
        {
            return m_saveDataDict[profileIndex - 1][entryName].valFloat;
        }
        public static string LoadString(int profileIndex, string entryName)
        {
            return m_saveDataDict[profileIndex-1][entryName].valString;
        }
        public static bool LoadBool(int profileIndex, string entryName)
        {
            return m_saveDataDict[profileIndex - 1][entryName].valBool;
        }

        /// <summary>
        /// Reads a profile file back into the shared list in the list's own order, overwriting
        /// values in place, and collects stage-state strings; any failure is caught and turned into
        /// an in-memory marker profile.
        /// </summary>
        private static void LoadFromDisk(int profileIndex)
        {
            // Set before throwing, so the catch block can tell a version mismatch apart from every
            // other failure.
            bool versionMismatch = false;
            try
            {
                //Load data from file
                FileStream fileStream = File.Open(configFile.saveDirectory + SAVE_NAME + profileIndex + ".brdat", FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    BinaryReader reader = new BinaryReader(fileStream);
                    try
                    {
                        // Reads the same header layout that WriteToDisk writes: a 32-bit revision
                        // followed by three version bytes.
                        uint revNumber = reader.ReadUInt32();
                        byte verMajor = reader.ReadByte();
                        byte verMinor = reader.ReadByte();
                        byte verTiny = reader.ReadByte();
                        // A file revision above 14 is treated as newer than this code; for
                        // revision 15 the error message quotes the version bytes from that file.
                        if (revNumber > 14u)
                        {
                            versionMismatch = true;
                            throw (new Exception("Cannot load save game.  Version mismatch. Please ensure you're playing v" + verMajor + "." + verMinor + "." + verTiny + " or higher"));
                        }

                        // The file has no names, so values are matched to entries only by their
                        // position in the list.
                        for (int i = 0; i < m_saveDataList.Count; i++)
                        {
                            SaveData data = m_saveDataList[i];
                            // Entries tagged with a revision higher than the file's are skipped
                            // and keep their in-memory values; with a revision 12 file, the
                            // revision 13 and 14 entries are not read.
                            if (revNumber >= data.revisionNumber)
                            {
                                //Load stuff normally
                                string dataName = data.entryName;
                                SimpleDataType simpleType = data.simpleValueType;

                                object output = null;
                                switch (simpleType)
                                {
                                    case SimpleDataType.Bool:
                                        data.valBool = reader.ReadBoolean();
                                        output = data.valBool;
                                        break;
                                    case SimpleDataType.Byte:
                                        data.valByte = reader.ReadByte();
                                        output = data.valByte;
                                        break;
                                    case SimpleDataType.SByte:
                                        data.valSByte = reader.ReadSByte();
                                        output = data.valSByte;
                                        break;
                                    case SimpleDataType.Int:
                                        data.valInt = reader.ReadInt32();
                                        output = data.valInt;
                                        break;
                                    case SimpleDataType.Uint:
                                        data.valUint = reader.ReadUInt32();
                                        output = data.valUint;
                                        break;
                                    case SimpleDataType.Float:
                                        data.valFloat = reader.ReadSingle();
                                        output = data.valFloat;
                                        break;
                                    case SimpleDataType.String:
                                        data.valString = reader.ReadString();
                                        output = data.valString;
                                        break;
                                }
                                if (GlobalEV.TRACE_SAVES)
                                    Console.WriteLine("Loading Data - Name: " + dataName + ", Value: " + output.ToString() + ", Type: " + simpleType.ToString());

                                // SaveData is a struct, so the changed copy has to be stored back
                                // into the list or the values read here would be lost.
                                m_saveDataList[i] = data;
                            }
                        }

                        // A layout mismatch between the list and the file moves every later read
                        // to the wrong offset, so the string read here no longer matches and the
                        // load fails into the catch.
                        string separator = reader.ReadString();
                        if (separator != "ENDOFPLAYERDATA")
                        {
                            throw new Exception("SaveData list has changed in size. Please ensure newly added save data entries have the correct revision number passed in");
                        }

                        // Reads the one-byte count written by WriteToDisk followed by that many
                        // stage strings, appended to a list that LoadGame has already cleared.
                        byte stateCount = reader.ReadByte();
                        for (int i = 0; i < stateCount; i++)
                        {
                            string value = reader.ReadString();
                            m_stageStateList.Add(value);
                        }
                        if (GlobalEV.TRACE_SAVES)
                            Console.WriteLine("Loading Stage State Data");

                        reader.Close();
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Dispose();
                    }
                    fileStream.Close();
                }
                finally
                {
                    if (fileStream != null)
                        fileStream.Dispose();
                }
            }
            catch (Exception e)
            {
                // Every exception ends here, including a missing file, a short file and the
                // separator check; the method then returns normally.
                Console.WriteLine("Could not load file.  Reason: " + e.ToString());
                // The marker SaveGame call clears and rebuilds both lists from an inactive player,
                // so stage strings read before the failure are dropped and LoadGame copies a full
                // set of marker entries.
                if (versionMismatch)
                    SaveGame(profileIndex, false, true, "VERSION MISMATCH");
                else
                    SaveGame(profileIndex, false, true, "CORRUPTED FILE");

            }
        }

        /// <summary>
        /// Serializes the slot's whole dictionary with BinaryFormatter, which works because
        /// SaveData is marked Serializable.
        /// </summary>
        public static byte[] LoadProfileAsBytes(int profileIndex)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, m_saveDataDict[profileIndex-1]);

            return stream.ToArray();
        }
        public static void SaveProfileFromBytes(int profileIndex, byte[] profileData)
        {
        }
        public static byte[] LoadProfileAsBytes2(int profileIndex)
        {
            Hashtable data = new Hashtable();
            data.Add("playerName", LoadString(profileIndex, "playerName"));
            data.Add("goldCollected", LoadUint(profileIndex, "gold"));
            data.Add("classLevel", new int[4] { 1, 2, 3, 4 });
            data.Add("classCurrentXP", new uint[4] { 1, 2, 3, 4 });

            int stageNum = m_game.ScreenManager.stageNameList.Count;
            for (int i = 0; i < stageNum; i++)
            {
                data.Add("stageState" + i, LoadByte(profileIndex, m_game.ScreenManager.stageNameList[i]));
            }

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, data);

            return stream.ToArray();
        }

        /// <summary>
        /// Writes the config as an ini-like file named GameConfig.ini in the config directory, one
        /// section per group, in the key=value form LoadConfig reads.
        /// </summary>
        public static void SaveConfig()
        {
            Console.WriteLine("Saving Config file");

            StreamWriter streamWriter = null;

            // Uses configSaveDirectory, not saveDirectory, so the config and session stats share
            // one folder and profiles use another.
            String saveLocation = configFile.configSaveDirectory;

            char c = saveLocation[saveLocation.Length - 1];
            if (c != '\\' && c != '/')
                saveLocation += '/';

            //SAVE: Check if this directory exists
            bool pathIsThere = Directory.Exists(saveLocation);

            //If not, create it, including needed subdirectories.
            if (!pathIsThere)
                Directory.CreateDirectory(saveLocation);

            // Opening the writer with append false replaces any existing config file completely.
            saveLocation += "GameConfig.ini";

            // If the file already exists, delete it
            streamWriter = new StreamWriter(saveLocation, false);

            try
            {
                streamWriter.WriteLine("[Screen Resolution]");
                streamWriter.WriteLine("ScreenWidth=" + configFile.screenWidth);
                streamWriter.WriteLine("ScreenHeight=" + configFile.screenHeight);
                streamWriter.WriteLine();

                streamWriter.WriteLine("[Screen Mode]");
                streamWriter.WriteLine("ScreenMode=" + configFile.screenMode);
                streamWriter.WriteLine("ReduceGraphics=" + configFile.disableEffects);
                streamWriter.WriteLine("EnableVSync=" + configFile.enableVsync);
                streamWriter.WriteLine();

                streamWriter.WriteLine("[Game Volume]");
                // Volumes are written with two decimals, so 0.8 is stored as 0.80 with the current
                // culture's decimal separator.
                streamWriter.WriteLine("MusicVol=" + String.Format("{0:F2}", configFile.musicVolume));
                streamWriter.WriteLine("SFXVol=" + String.Format("{0:F2}", configFile.sfxVolume));
                streamWriter.WriteLine();

                streamWriter.WriteLine("[Language]");
                streamWriter.WriteLine("Language=" + LocaleBuilder.languageType);
                streamWriter.WriteLine();

                streamWriter.WriteLine("[Enable DirectInput Gamepads]");
                streamWriter.WriteLine("EnableDirectInput=" + configFile.enableDirectInput);
                streamWriter.WriteLine();


                streamWriter.WriteLine("[Save File Directory]");
                streamWriter.WriteLine("SaveDirectory=" + configFile.saveDirectory);
                streamWriter.WriteLine();

                // The debug sections are written only when neither the retail flag nor the demo
                // flag is set.
                if (!GlobalEV.CREATE_RETAIL_VERSION && !GlobalEV.CREATE_DEMO_VERSION)
                {
                    streamWriter.WriteLine("[Debug Sound Directory]");
                    streamWriter.WriteLine("DebugSoundDirectory=" + configFile.debugSoundDirectory);
                    streamWriter.WriteLine();


                    streamWriter.WriteLine("[Debug Level Name]");
                    streamWriter.WriteLine("DebugLevelName=" + configFile.debugLevelName);
                    streamWriter.WriteLine();
                }

                streamWriter.WriteLine("[Run New Game Tutorial]");
                streamWriter.WriteLine("RunNewGameTutorial=" + configFile.runNewGameTutorial);
                streamWriter.WriteLine();

                streamWriter.WriteLine("[Networking]");
                streamWriter.WriteLine("Port=" + configFile.port);
                streamWriter.WriteLine("AutoHost=" + configFile.autoHost);
                streamWriter.WriteLine("HostIp=" + configFile.hostIp);
                streamWriter.WriteLine();

                // The crown line is written only when the crown is not hidden; LoadConfig leaves
                // showCrown unchanged when the key is absent.
                if (configFile.showCrown != CrownType.Hidden)
                    streamWriter.WriteLine("ShowCrown=" + (byte)configFile.showCrown);

                streamWriter.Close();
            }

            finally
            {
                if (streamWriter != null)
                    streamWriter.Dispose();
            }
        }
        /// <summary>
        /// Starts from defaults and then overrides each key found in the file, so a key missing
        /// from the file keeps its default; any error resets to defaults and writes a new file.
        /// </summary>
        public static void LoadConfig(CultureInfo ci)
        {
            Console.WriteLine("Loading Config file");
            // Defaults are set first so configSaveDirectory has a value for the path below; the
            // file cannot change configSaveDirectory, since no key maps to it.
            InitializeDefaultConfigFile();

            try
            {
                StreamReader sr = null;

                // A separator is appended when missing, as in SaveConfig, so both build the same
                // GameConfig.ini path.
                String saveLocation = configFile.configSaveDirectory;

                char c = saveLocation[saveLocation.Length - 1];
                if (c != '\\' && c != '/')
                    saveLocation += '/';

                saveLocation += "GameConfig.ini";
                // The constructor throws when the file is missing, which skips the parsing and
                // goes to the catch that writes a default file.
                sr = new StreamReader(saveLocation);

                if (sr != null)
                {
                    try
                    {
                        string line;

                        while ((line = sr.ReadLine()) != null)
                        {
                            int equalSignIndex = line.IndexOf("=");

                            if (equalSignIndex != -1)
                            {
                                string entry = line.Substring(0, equalSignIndex);
                                string value = line.Substring(equalSignIndex + 1);

                                // Matching is exact and case-sensitive, and unknown keys are
                                // ignored, so a misspelled key just keeps its default.
                                switch (entry)
                                {
                                    case "ScreenWidth":
                                        configFile.screenWidth = int.Parse(value, NumberStyles.Any, ci);
                                        break;
                                    case "ScreenHeight":
                                        configFile.screenHeight = int.Parse(value, NumberStyles.Any, ci);
                                        break;
                                    case "ScreenMode":
                                        configFile.screenMode = byte.Parse(value, NumberStyles.Any, ci);
                                        break;
                                    case "MusicVol":
                                        configFile.musicVolume = float.Parse(value, NumberStyles.Any, ci);
                                        break;
                                    case "SFXVol":
                                        configFile.sfxVolume = float.Parse(value, NumberStyles.Any, ci);
                                        break;
                                    case "Language":
                                        // Enum.Parse throws on an unknown language name, which
                                        // sends the whole load to the catch and discards every
                                        // value read so far.
                                        configFile.languageType = (LanguageType)Enum.Parse(typeof(LanguageType), value);
                                        break;
                                    case "EnableDirectInput":
                                        configFile.enableDirectInput = bool.Parse(value);
                                        break;
                                    case "SaveDirectory":
                                        configFile.saveDirectory = value;
                                        break;
                                    case "DebugSoundDirectory":
                                        configFile.debugSoundDirectory = value;
                                        break;
                                    case "DebugLevelName":
                                        configFile.debugLevelName = value;
                                        break;
                                    case "RunNewGameTutorial":
                                        configFile.runNewGameTutorial = bool.Parse(value);
                                        break;
                                    case "Port":
                                        configFile.port = int.Parse(value);
                                        break;
                                    case "AutoHost":
                                        configFile.autoHost = bool.Parse(value);
                                        break;
                                    case "HostIp":
                                        configFile.hostIp = value;
                                        break;
                                    case "ShowCrown":
                                        configFile.showCrown = (CrownType)byte.Parse(value);
                                        break;
                                    case "ReduceGraphics":
                                        configFile.disableEffects = bool.Parse(value);
                                        break;
                                    case "EnableVSync":
                                        configFile.enableVsync = bool.Parse(value);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        sr.Close();
                    }
                    finally
                    {
                        if (sr != null)
                            sr.Dispose();
                    }
                }
            }
            catch
            {
                // Any parse error also lands here; defaults are set again so values parsed before
                // the failure do not survive, then the file is rewritten.
                Console.WriteLine("Config File Not Found. Creating Default Config File.");
                InitializeDefaultConfigFile();
                SaveConfig();
            }
        }
        /// <summary>
        /// Sets the defaults LoadConfig starts from: windowed mode 0, a 960 by 540 window, 0.8
        /// volumes, DirectInput on, the new-game tutorial on, vsync off and auto-host off; it does
        /// not set language or crown.
        /// </summary>
        public static void InitializeDefaultConfigFile()
        {
            configFile.screenMode = 0;
            configFile.screenWidth = 960;
            configFile.screenHeight = 540;
            configFile.musicVolume = 0.8f;
            configFile.sfxVolume = 0.8f;
            configFile.enableDirectInput = true;
            // Both directories sit under the user's Personal folder, which
            // SpecialFolderOption.Create creates if missing; the save directory is a Saves
            // subfolder of the config directory and ends in a slash, which the directly joined
            // paths in this class rely on.
            configFile.saveDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create) + "/BraroFen/Full Metal Furies/Saves/";
            configFile.configSaveDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create) + "/BraroFen/Full Metal Furies/";
            configFile.debugSoundDirectory = "";
            configFile.runNewGameTutorial = true;
            configFile.port = 14242;
            configFile.autoHost = false;
            configFile.hostIp = "127.0.0.1";
            configFile.enableVsync = false;
        }

        /// <summary>
        /// One slot per supported type, with only the slot named by simpleValueType in use; entry
        /// name and revision are not written to the file, only the active value.
        /// </summary>
        [Serializable]
        private struct SaveData
        {
            /// <summary>
            /// Public fields let SaveToList and LoadFromDisk set a single slot on a local copy
            /// before storing the whole struct back.
            /// </summary>
            public bool valBool;
            public string valString;
            public byte valByte;
            public sbyte valSByte;
            public int valInt;
            public uint valUint;
            public float valFloat;

            /// <summary>
            /// Backing fields for the three properties below, which carry the entry's type, its
            /// revision tag and its dictionary key.
            /// </summary>
            private SimpleDataType m_simpleDataType;
            private int m_revisionNumber;
            private string m_entryName;

            /// <summary>
            /// The lowest file revision that contains this entry; LoadFromDisk reads the entry only
            /// when the file's revision is at least this value.
            /// </summary>
            public int revisionNumber
            {
                get { return m_revisionNumber; }
                set { m_revisionNumber = value; }
            }
            public string entryName
            {
                get { return m_entryName; }
                set { m_entryName = value; }
            }
            public SimpleDataType simpleValueType
            {
                get { return m_simpleDataType; }
                set { m_simpleDataType = value; }
            }
        }
        /// <summary>
        /// Pairs a stage name with its state value through the constructor below.
        /// </summary>
        private struct StageStateData
        {
            public string stageName;
            public StageState stageState;

            public StageStateData(string stageName, StageState stageState)
            {
                this.stageName = stageName;
                this.stageState = stageState;
            }
        }
    }

}
