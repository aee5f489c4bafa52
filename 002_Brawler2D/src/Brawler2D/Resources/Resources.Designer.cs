namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        internal static string LOC_ID_CREATEPROFILE_9 {
            get {
                return ResourceManager.GetString("LOC_ID_CREATEPROFILE_9", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREATEPROFILE_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_CREATEPROFILE_CONFIRM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREATEPROFILE_INSERTNAME {
            get {
                return ResourceManager.GetString("LOC_ID_CREATEPROFILE_INSERTNAME", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_GALVOBEX_ENGINEERS {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_GALVOBEX_ENGINEERS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_CONCEPT_ART {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_CONCEPT_ART", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_DEFEATED {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_DEFEATED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_DEVELOPED_BY {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_DEVELOPED_BY", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_END_THANKS {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_END_THANKS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_END_TITLE {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_END_TITLE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_ENVIRONMENT_ARTIST {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_ENVIRONMENT_ARTIST", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_EXTRA_SPECIAL_THANKS {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_EXTRA_SPECIAL_THANKS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_FMOD {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_FMOD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_GRAPHICS_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_GRAPHICS_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_ENGINEER_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_ENGINEER_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_FIGHTER_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_FIGHTER_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_FIRST_BUILD {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_FIRST_BUILD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_FOURTH_BUILD {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_FOURTH_BUILD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_MAP_BUILD {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_MAP_BUILD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_MENOETIUS_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_MENOETIUS_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_PIXEL_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_PIXEL_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_SECOND_BUILD {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_SECOND_BUILD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_SETTING_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_SETTING_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_SNIPER_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_SNIPER_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_STORY_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_STORY_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_TANK_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_TANK_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_HISTORY_THIRD_BUILD {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_HISTORY_THIRD_BUILD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_ID_XBOX {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_ID_XBOX", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_LEAD_PROGRAMMING {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_LEAD_PROGRAMMING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_LEVEL_ART_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_LEVEL_ART_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_LOCALIZATION {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_LOCALIZATION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_MOTION_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_MOTION_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_MUSIC_COMPOSITION {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_MUSIC_COMPOSITION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_NETWORK_AND_CONSOLE_ADAPTATION {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_NETWORK_AND_CONSOLE_ADAPTATION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_PIXEL_ART_AND_ANIMATION {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_PIXEL_ART_AND_ANIMATION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_PRODUCTION {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_PRODUCTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_PROGRAMMING {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_PROGRAMMING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_SFX_DESIGN {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_SFX_DESIGN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_SPECIAL_THANKS {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_SPECIAL_THANKS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_SPECIAL_THANKS_PLAYTEST {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_SPECIAL_THANKS_PLAYTEST", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_VIOLINIST {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_VIOLINIST", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_VOCALS {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_VOCALS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CREDITS_WEBSITE {
            get {
                return ResourceManager.GetString("LOC_ID_CREDITS_WEBSITE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ACT_RECAP_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ACT_RECAP_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ACT_RECAP_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ACT_RECAP_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ALTERNATE_ROUTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ALTERNATE_ROUTE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ALTERNATE_ROUTE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ALTERNATE_ROUTE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ALTERNATE_ROUTE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ARTILLERISTMB_FIGHT_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ARTILLERY_FIGHT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ARTILLERY_FIGHT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ARTILLERY_FIGHT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_ARTILLERY_FIGHT_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_ARTILLERY_FIGHT_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BLIZZARD_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BLIZZARD_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BLIZZARD_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BLIZZARD_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_END_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_END_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_END_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_END_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_END_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_END_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_END_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_END_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BOSS_MAZE_END_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BOSS_MAZE_END_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFER_FIGHT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFER_FIGHT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFER_FIGHT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFER_FIGHT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFER_FIGHT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFER_FIGHT_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFER_FIGHT_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFER_FIGHT_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFER_FIGHT_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFER_FIGHT_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFER_FIGHT_6 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFER_FIGHT_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFERMB_FIGHT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFERMB_FIGHT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFERMB_FIGHT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFERMB_FIGHT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFERMB_FIGHT_END_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFERMB_FIGHT_END_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_BUFFERMB_FIGHT_END_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_BUFFERMB_FIGHT_END_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CAT_FOOD_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CAT_FOOD_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CAT_FOOD_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CAT_FOOD_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CAT_FOOD_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CAT_FOOD_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_6 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_7 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_7", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END_6 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END_7 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END_7", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END2_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END2_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END2_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END2_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END2_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END2_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_FIGHT_END2_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_FIGHT_END2_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_START_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_START_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_START_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_START_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_START_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_START_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHARON_START_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHARON_START_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHEST_DUD_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHEST_DUD_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHEST_DUD_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHEST_DUD_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHOOSE_MINOTAUR_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHOOSE_MINOTAUR_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHOOSE_PROMETHEUS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHOOSE_PROMETHEUS_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHOOSE_SCORPION_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHOOSE_SCORPION_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHOOSE_STYX_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHOOSE_STYX_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CHOOSE_TURTLE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CHOOSE_TURTLE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_10 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_10", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_11 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_11", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_12 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_12", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_13 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_13", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_14 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_14", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_15 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_15", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_6 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_7 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_7", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_8 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_8", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COLDFEET_NEW_9 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COLDFEET_NEW_9", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COMMANDER_INTRO_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COMMANDER_INTRO_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COMMANDER_INTRO_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COMMANDER_INTRO_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COMMANDER_INTRO_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COMMANDER_INTRO_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_COMMANDER_INTRO_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_COMMANDER_INTRO_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_10 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_10", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_11 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_11", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_12 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_12", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_13 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_13", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_14 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_14", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_15 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_15", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_16 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_16", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_17 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_17", resourceCulture);
            }
        }
        
        internal static string LOC_ID_CUTSCENE_CRONUS_FIGHT_18 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_CRONUS_FIGHT_18", resourceCulture);
            }
        }
    }
}
