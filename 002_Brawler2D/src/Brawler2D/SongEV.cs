/*
 * Maps each SongType to three things: an audio event path, a localization key for its display
 * name, and the music bank file that holds it. Initialize fills the shared static SongDict.
 * BankLoader derives most bank names from SongDict, so Initialize must run before it. BankLoader
 * then loads or unloads that bank through the game's sound manager.
 */
using System;
using System.Collections.Generic;
using JalmeVik;

namespace Brawler2D
{
    class SongEV
    {
        /// <summary>
        /// Shared, mutable static table that starts empty until Initialize runs. Lookups made
        /// before then throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<SongType, String> SongDict = new Dictionary<SongType, String>();

        /// <summary>
        /// Uses Dictionary.Add, so a second call throws ArgumentException on the first duplicate
        /// key. Call it exactly once.
        /// </summary>
        public static void Initialize()
        {
            // None maps to an empty event path, so playing it selects no event.
            SongDict.Add(SongType.None, "");

            SongDict.Add(SongType.Title, "event:/Music/mus_fe_title_screen");
            SongDict.Add(SongType.IntroCutscene, "event:/Music/mus_cs_intro");

            SongDict.Add(SongType.CharSelect, "event:/Music/mus_fe_character_select");

            SongDict.Add(SongType.RadioSecret, "event:/SFX/Front End/Radio/sfx_fe_radio_static_loop");

            SongDict.Add(SongType.World1_BaseCamp_Old, "event:/Music/mus_gameplay_map_1");

            SongDict.Add(SongType.Credits, "event:/Music/mus_fe_credits");
            SongDict.Add(SongType.Night_A, "event:/Music/mus_gameplay_nighttime_V1");
            SongDict.Add(SongType.Parade, "event:/Music/mus_fe_parade");

            SongDict.Add(SongType.World1_BaseCamp, "event:/Music/mus_gameplay_camp_world1");
            SongDict.Add(SongType.World2_BaseCamp, "event:/Music/mus_gameplay_camp_world2");
            SongDict.Add(SongType.World3_BaseCamp, "event:/Music/mus_gameplay_camp_world3");
            SongDict.Add(SongType.World4_BaseCamp, "event:/Music/mus_gameplay_camp_world4");
            SongDict.Add(SongType.World5_BaseCamp, "event:/Music/mus_gameplay_camp_world5");
            SongDict.Add(SongType.World6_BaseCamp, "event:/Music/mus_gameplay_camp_world6");

            SongDict.Add(SongType.World1_Main, "event:/Music/mus_gameplay_level_world1");
            SongDict.Add(SongType.World2_Main, "event:/Music/mus_gameplay_level_world2");
            SongDict.Add(SongType.World2_MainA, "event:/Music/mus_gameplay_level_world2_intA");
            SongDict.Add(SongType.World3_Main, "event:/Music/mus_gameplay_level_world3");
            SongDict.Add(SongType.World4_MainA, "event:/Music/mus_gameplay_level_world4A");
            SongDict.Add(SongType.World4_MainA_IntA, "event:/Music/mus_gameplay_level_world4A_intA");
            SongDict.Add(SongType.World4_MainB, "event:/Music/mus_gameplay_level_world4B");
            SongDict.Add(SongType.World5_Main, "event:/Music/mus_gameplay_level_world5");

            SongDict.Add(SongType.World1_Map, "event:/Music/mus_gameplay_map_world1"); 
            SongDict.Add(SongType.World2_Map, "event:/Music/mus_gameplay_map_world2"); 
            SongDict.Add(SongType.World3_Map, "event:/Music/mus_gameplay_map_world3"); 
            SongDict.Add(SongType.World4_Map, "event:/Music/mus_gameplay_map_world4"); 
            SongDict.Add(SongType.World5_Map, "event:/Music/mus_gameplay_map_world5");

            SongDict.Add(SongType.World1_Boss, "event:/Music/mus_gameplay_level_bossfight1");
            SongDict.Add(SongType.World2_Boss, "event:/Music/mus_gameplay_level_bossfight2");
            SongDict.Add(SongType.World3_Boss, "event:/Music/mus_gameplay_level_bossfight3");
            SongDict.Add(SongType.World4_Boss, "event:/Music/mus_gameplay_level_bossfight4");
            SongDict.Add(SongType.World5_Boss, "event:/Music/mus_gameplay_level_bossfight5");
            SongDict.Add(SongType.World6_Boss, "event:/Music/mus_gameplay_level_bossfight6");

            SongDict.Add(SongType.WorldNexus1_Map, "event:/Music/mus_gameplay_level_nexus");
            SongDict.Add(SongType.WorldNexus2_Map, "event:/Music/mus_gameplay_map_world6");

            SongDict.Add(SongType.Flex_Subboss, "event:/Music/mus_flex_subboss");
            SongDict.Add(SongType.Flex_Weirdstrings, "event:/Music/mus_flex_weirdstrings");
            SongDict.Add(SongType.Flex_Challenge, "event:/Music/mus_flex_challenge");

            SongDict.Add(SongType.Act_Cutscene, "event:/Music/mus_cs_betweenacts");
        }

        /// <summary>
        /// Returns a localization key, not display text, for use with the game's string lookup. Any
        /// SongType not listed in the switch keeps the empty default.
        /// </summary>
        public static String GetSongName(SongType songType)
        {
            String songName = ""; 

            switch (songType)
            {
                case SongType.None: songName = "LOC_ID_SONGS_NONE"; break;
                case SongType.Credits: songName = "LOC_ID_SONGS_CREDITS"; break;
                case SongType.Title: songName = "LOC_ID_SONGS_TITLE"; break;
                case SongType.CharSelect: songName = "LOC_ID_SONGS_CHAR_SELECT"; break;
                case SongType.IntroCutscene: songName = "LOC_ID_SONGS_INTRO_CUTSCENE"; break;
                case SongType.RadioSecret: songName = "LOC_ID_SONGS_RADIO_SECRET"; break;
                case SongType.World1_BaseCamp_Old: songName = "LOC_ID_SONGS_CAMP_OLD"; break;
                case SongType.Night_A: songName = "LOC_ID_SONGS_NIGHT_A"; break;
                case SongType.World1_BaseCamp: songName = "LOC_ID_SONGS_BASE_CAMP_1"; break;
                case SongType.World2_BaseCamp: songName = "LOC_ID_SONGS_BASE_CAMP_2"; break;
                case SongType.World3_BaseCamp: songName = "LOC_ID_SONGS_BASE_CAMP_3"; break;
                case SongType.World4_BaseCamp: songName = "LOC_ID_SONGS_BASE_CAMP_4"; break;
                case SongType.World5_BaseCamp: songName = "LOC_ID_SONGS_BASE_CAMP_5"; break;
                case SongType.World6_BaseCamp: songName = "LOC_ID_SONGS_BASE_CAMP_6"; break;
                
                case SongType.World1_Main: songName = "LOC_ID_SONGS_WORLD_1_LEVEL";  break;
                case SongType.World2_Main: songName = "LOC_ID_SONGS_WORLD_2_LEVEL"; break;
                case SongType.World2_MainA: songName = "LOC_ID_SONGS_WORLD_2A_LEVEL"; break;
                case SongType.World3_Main: songName = "LOC_ID_SONGS_WORLD_3_LEVEL"; break;
                case SongType.World4_MainA: songName = "LOC_ID_SONGS_WORLD_4A_LEVEL"; break;
                case SongType.World4_MainA_IntA: songName = "LOC_ID_SONGS_WORLD_4A2_LEVEL"; break;
                case SongType.World4_MainB: songName = "LOC_ID_SONGS_WORLD_4B_LEVEL"; break;
                case SongType.World5_Main: songName = "LOC_ID_SONGS_WORLD_5_LEVEL"; break;

                case SongType.World1_Map: songName = "LOC_ID_SONGS_WORLD_1_MAP"; break;
                case SongType.World2_Map: songName = "LOC_ID_SONGS_WORLD_2_MAP"; break;
                case SongType.World3_Map: songName = "LOC_ID_SONGS_WORLD_3_MAP"; break;
                case SongType.World4_Map: songName = "LOC_ID_SONGS_WORLD_4_MAP"; break;
                case SongType.World5_Map: songName = "LOC_ID_SONGS_WORLD_5_MAP"; break;

                case SongType.World1_Boss: songName = "LOC_ID_SONGS_WORLD_1_BOSS"; break;
                case SongType.World2_Boss: songName = "LOC_ID_SONGS_WORLD_2_BOSS"; break;
                case SongType.World3_Boss: songName = "LOC_ID_SONGS_WORLD_3_BOSS"; break;
                case SongType.World4_Boss: songName = "LOC_ID_SONGS_WORLD_4_BOSS"; break;
                case SongType.World5_Boss: songName = "LOC_ID_SONGS_WORLD_5_BOSS"; break;
                case SongType.World6_Boss: songName = "LOC_ID_SONGS_WORLD_6_BOSS"; break;

                case SongType.WorldNexus1_Map: songName = "LOC_ID_SONGS_WORLD_NEXUS_MAP"; break;
                case SongType.WorldNexus2_Map: songName = "LOC_ID_SONGS_WORLD_NEXUS_MAP_2"; break;

                case SongType.Flex_Subboss: songName = "LOC_ID_SONGS_FLEX_SUBBOSS"; break;
                case SongType.Flex_Weirdstrings: songName = "LOC_ID_SONGS_FLEX_WEIRDSTRINGS"; break;
                case SongType.Flex_Challenge: songName = "LOC_ID_SONGS_FLEX_CHALLENGE"; break;

                case SongType.Act_Cutscene: songName = "LOC_ID_SONGS_ACT_CUTSCENE"; break;

                case SongType.Parade: songName = "LOC_ID_SONGS_PARADE"; break;
            }

            return songName;
        }

        /// <summary>
        /// Returns the bank path it acted on, so a caller can keep it or pass the same SongType
        /// later with unloadBank set to release that bank.
        /// </summary>
        public static String BankLoader(SongType songType, bool unloadBank)
        {
            String bankFileName = "";

            switch (songType)
            {
                // This type's event path does not match its bank file name, so its bank is named
                // explicitly.
                case SongType.World1_BaseCamp_Old:
                    bankFileName = "Content/Audio/Music/mus_gameplay_map";
                    break;
                // The intro cutscene music is stored in a shared Cutscenes bank rather than one
                // named after its event.
                case SongType.IntroCutscene:
                    bankFileName = "Content/Audio/Music/Cutscenes";
                    break;
                // These types have no bank of their own, so they return the empty name at once
                // without calling the sound manager.
                case SongType.None:
                case SongType.RadioSecret:
                    return bankFileName;
                default:
                    // Lower-cases the path because bank files use lower-case names. For example,
                    // World4_MainA's "mus_gameplay_level_world4A" becomes
                    // "mus_gameplay_level_world4a". A SongType missing from SongDict throws
                    // KeyNotFoundException here.
                    String songName = SongDict[songType].ToLower();
                    // Turns every forward slash into a backslash, so the last segment can be found
                    // with one separator.
                    songName = songName.Replace("/", "\\");
                    songName = songName.Replace("\\", "\\");
                    songName = songName.Replace("//", "\\");
                    // Keeps only the text after the last backslash. For Title,
                    // "event:\music\mus_fe_title_screen" becomes "mus_fe_title_screen", which
                    // gives "Content/Audio/Music/mus_fe_title_screen".
                    songName = songName.Substring(songName.LastIndexOf("\\") + 1);
                    // Each such song is expected to have its own bank file named exactly like the
                    // last part of its event path.
                    bankFileName = "Content/Audio/Music/" + songName;
                    break;
            }

            // The same name is used for loading and unloading, so a load and its later unload
            // always refer to the same bank.
            if (!unloadBank)
            {
                GameController.soundManager.LoadBank(bankFileName, true);
            }
            else
            {
                GameController.soundManager.UnloadBank(bankFileName);
            }
            return bankFileName;
        }
    }
}
