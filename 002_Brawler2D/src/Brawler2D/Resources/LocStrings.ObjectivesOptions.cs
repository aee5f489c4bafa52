/*
 * Gives typed, read-only access to string resources. Each static property fetches one entry by
 * passing a fixed name and the shared resourceCulture to ResourceManager.GetString.
 * ResourceManager and resourceCulture are the only members these getters use, and no getter reads
 * another getter. Nothing is cached or altered: a read returns that call's result as-is, so the
 * text seen depends on resourceCulture at the moment of reading. The getters can be read in any
 * order.
 */
namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        /// <summary>
        /// Each read does a fresh lookup. The getter calls GetString with the literal name and
        /// whatever resourceCulture holds right now. If resourceCulture changes between two reads
        /// of LOC_ID_NAME_SNIPER_1, the two reads can return different texts. A caller that needs
        /// one stable value across such a change should keep the string it got.
        /// </summary>
        internal static string LOC_ID_NAME_SNIPER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SNIPER_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The resource name is a string literal, not derived from the property. Renaming the
        /// property leaves the lookup unchanged. A typo in the literal still compiles and only
        /// shows up when GetString runs with a name that has no entry. Every getter here passes a
        /// literal identical to its own property name, and new getters should keep that rule.
        /// </summary>
        internal static string LOC_ID_NAME_SNIPER_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SNIPER_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SNIPER_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SNIPER_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SNIPER_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SNIPER_E_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Suffixed names such as SNIPER_MB_1 are lookups of their own. No getter falls back from a
        /// suffixed name to the bare SNIPER_1 or to a sibling with another suffix. An absent
        /// suffixed entry therefore gets no substitute from this code.
        /// </summary>
        internal static string LOC_ID_NAME_SNIPER_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SNIPER_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPARKER_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPARKER_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPARKER_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPARKER_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPARKER_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPARKER_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPARKER_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPARKER_MB_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digits in SPINBROS01 are part of the resource name itself. Nothing here parses or
        /// increments them, so the literal must match the resource entry character for character,
        /// leading zero included.
        /// </summary>
        internal static string LOC_ID_NAME_SPINBROS01_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPINBROS01_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPINNER_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPINNER_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPINNER_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPINNER_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPINNER_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPINNER_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SPINNER_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SPINNER_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_STYX_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_STYX_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name is used exactly as written; the lookup is the same single GetString call as its
        /// neighbours.
        /// </summary>
        internal static string LOC_ID_NAME_T_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_T_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TANK_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TANK_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TIMEBOMB_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TIMEBOMB_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TIMEBOMB_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TIMEBOMB_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TIMEBOMB_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TIMEBOMB_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TIMEBOMB_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TIMEBOMB_MB_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// TIMEBOMB has both an MB and an MB2 entry. They are distinct names passed to separate
        /// calls, so reading one never yields the other's text.
        /// </summary>
        internal static string LOC_ID_NAME_TIMEBOMB_MB2_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TIMEBOMB_MB2_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TURTLE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TURTLE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TURTLE_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TURTLE_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TURTLE_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TURTLE_E_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TUT_ getters behave like all the others. Their position in the class has no effect
        /// at run time, so reordering them changes nothing. Keeping the sorted layout makes a
        /// repeated name easy to spot by eye.
        /// </summary>
        internal static string LOC_ID_NAME_TUT_ATTACK_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_ATTACK_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TUT_CANCEL_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_CANCEL_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TUT_EVADE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_EVADE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TUT_MASTERY_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_MASTERY_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TUT_POWER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_POWER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TUT_REVIVE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_REVIVE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TUT_SECONDARY_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_SECONDARY_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_TUT_SHIELDS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_TUT_SHIELDS_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOC_ID_NAME_UNKNOWN_1 is an ordinary lookup. None of these getters return it in place of
        /// a name that has no entry. It serves as a fallback only where calling code chooses to
        /// read it.
        /// </summary>
        internal static string LOC_ID_NAME_UNKNOWN_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_UNKNOWN_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_WALLCANNON_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_WALLCANNON_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_WALLCANNON_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_WALLCANNON_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_WALLCANNON_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_WALLCANNON_E_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The WALLCANNON names repeat the A, B, E and MB suffix pattern seen earlier. Each one is
        /// still a separate literal, so a resource entry has to exist for every one of them.
        /// </summary>
        internal static string LOC_ID_NAME_WALLCANNON_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_WALLCANNON_MB_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// These getters take no arguments, so no single read can ask for a different culture.
        /// Switching the language these names come back in requires changing the shared
        /// resourceCulture, which affects every getter at once.
        /// </summary>
        internal static string LOC_ID_NETWORK_HOST {
            get {
                return ResourceManager.GetString("LOC_ID_NETWORK_HOST", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NETWORK_LEAVE_GAME {
            get {
                return ResourceManager.GetString("LOC_ID_NETWORK_LEAVE_GAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The confirm text and the LEAVE_GAME text just above are fetched by separate calls, and
        /// nothing ties the two together. If resourceCulture changes between the two reads, a
        /// caller combining them can end up with texts from two cultures.
        /// </summary>
        internal static string LOC_ID_NETWORK_LEAVE_GAME_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_NETWORK_LEAVE_GAME_CONFIRM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NETWORK_ONLINE {
            get {
                return ResourceManager.GetString("LOC_ID_NETWORK_ONLINE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NETWORK_ONLINE_DISCONNECT_WAITING {
            get {
                return ResourceManager.GetString("LOC_ID_NETWORK_ONLINE_DISCONNECT_WAITING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NETWORK_QUIT_ONLINE_CHAR_SELECT {
            get {
                return ResourceManager.GetString("LOC_ID_NETWORK_QUIT_ONLINE_CHAR_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Objectives are reached by name only; nothing in these getters maps a number to a
        /// property. A caller holding an objective number needs its own mapping onto these
        /// properties. The numbered set runs from 1 to 41 with no gaps.
        /// </summary>
        internal static string LOC_ID_OBJECTIVE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Entries sit in text order, not numeric order. Comparing "LOC_ID_OBJECTIVE_10" with
        /// "LOC_ID_OBJECTIVE_2", the first differing character is '1' against '2'. So 10 through 19
        /// come right after 1 and before 2.
        /// </summary>
        internal static string LOC_ID_OBJECTIVE_10 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_10", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_11 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_11", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_12 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_12", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_13 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_13", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_14 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_14", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_15 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_15", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_16 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_16", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_17 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_17", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_18 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_18", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_19 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_19", resourceCulture);
            }
        }
        
        /// <summary>
        /// By the same character comparison, 2 follows 19 and precedes 20. A new entry 42 would go
        /// after 41 and before 5 to keep this layout.
        /// </summary>
        internal static string LOC_ID_OBJECTIVE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_20 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_20", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_21 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_21", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_22 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_22", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_23 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_23", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_24 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_24", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_25 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_25", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_26 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_26", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_27 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_27", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_28 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_28", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_29 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_29", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_30 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_30", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_31 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_31", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_32 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_32", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_33 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_33", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_34 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_34", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_35 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_35", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_36 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_36", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_37 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_37", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_38 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_38", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_39 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_39", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The highest number present is 41, in the next getter. Literal and property name must
        /// agree here too: a getter named for one number but passing another number's literal would
        /// compile without complaint and return the wrong objective.
        /// </summary>
        internal static string LOC_ID_OBJECTIVE_40 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_40", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_41 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_41", resourceCulture);
            }
        }
        
        /// <summary>
        /// After 41, the single-digit entries 5 through 9 close the objective set. They come last
        /// because '5' through '9' compare after '4'.
        /// </summary>
        internal static string LOC_ID_OBJECTIVE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_6 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_7 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_7", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_8 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_8", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OBJECTIVE_9 {
            get {
                return ResourceManager.GetString("LOC_ID_OBJECTIVE_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ONLINE_ names are separate from the NETWORK_ names above. The prefixes are only
        /// parts of each literal; nothing in the getters groups, filters or enumerates by prefix.
        /// </summary>
        internal static string LOC_ID_ONLINE_ARENASCREEN_DISCONNECTED {
            get {
                return ResourceManager.GetString("LOC_ID_ONLINE_ARENASCREEN_DISCONNECTED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_ONLINE_ARENASCREEN_WAITING {
            get {
                return ResourceManager.GetString("LOC_ID_ONLINE_ARENASCREEN_WAITING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_ONLINE_LOADOUT_FULL {
            get {
                return ResourceManager.GetString("LOC_ID_ONLINE_LOADOUT_FULL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_ONLINE_READYSCREEN_JOINING_FAILED {
            get {
                return ResourceManager.GetString("LOC_ID_ONLINE_READYSCREEN_JOINING_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        /// Some settings come as a name plus a _DESCRIPTION name, as ALLOW_SAME_CLASS does here.
        /// Each half is fetched on its own, so a new pair needs two getters, each passing its own
        /// matching literal.
        /// </summary>
        internal static string LOC_ID_OPTIONS_ALLOW_SAME_CLASS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_ALLOW_SAME_CLASS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_ALLOW_SAME_CLASS_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_ALLOW_SAME_CLASS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_AUDIO_LANGUAGE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_AUDIO_LANGUAGE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_CHANGE_GAMEPAD_ICONS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_CHANGE_GAMEPAD_ICONS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_COLOUR_BLIND_MODE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_COLOUR_BLIND_MODE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_COLOUR_BLIND_MODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_COLOUR_BLIND_MODE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_DEAF_MODE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_DEAF_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        /// DEAF_MODE has three related names: the bare one, _CODE and _DESCRIPTION. All three are
        /// plain lookups of the same shape, and nothing here combines, formats or validates them.
        /// </summary>
        internal static string LOC_ID_OPTIONS_DEAF_MODE_CODE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_DEAF_MODE_CODE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_DEAF_MODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_DEAF_MODE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_DISABLE_INDICATORS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_DISABLE_INDICATORS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_DISABLE_INDICATORS_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_DISABLE_INDICATORS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_DISABLE_RUMBLE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_DISABLE_RUMBLE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_DISPLAY_MODE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_DISPLAY_MODE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_EASY_MODE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_EASY_MODE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_EASY_MODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_EASY_MODE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_ENABLE_VSYNC {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_ENABLE_VSYNC", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_FULL {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FULL", resourceCulture);
            }
        }
        
        /// <summary>
        /// OPTIONS_FULL is a prefix of OPTIONS_FULL_NO_BORDER. A plain text search for the shorter
        /// literal also matches the longer one, so renaming either should match whole names to
        /// avoid editing both.
        /// </summary>
        internal static string LOC_ID_OPTIONS_FULL_NO_BORDER {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FULL_NO_BORDER", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FURY_MODE group has six names: DESCRIPTION, ENABLED, TAG, TITLE, TITLE_ALT and
        /// UNLOCKED. Each is a separate fetch returning a string. TITLE and TITLE_ALT are distinct
        /// entries, and reading one does not produce the other.
        /// </summary>
        internal static string LOC_ID_OPTIONS_FURY_MODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FURY_MODE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_FURY_MODE_ENABLED {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FURY_MODE_ENABLED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_FURY_MODE_TAG {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FURY_MODE_TAG", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_FURY_MODE_TITLE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FURY_MODE_TITLE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_FURY_MODE_TITLE_ALT {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FURY_MODE_TITLE_ALT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_FURY_MODE_UNLOCKED {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_FURY_MODE_UNLOCKED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_GAMEPLAY_TWEAKS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_GAMEPLAY_TWEAKS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_GAMEPLAY_TWEAKS_WARNING {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_GAMEPLAY_TWEAKS_WARNING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_GRAPHICS_SETTINGS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_GRAPHICS_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        /// HIDE_CROWN here and SHOW_CROWN further down are separate entries. They sit apart only
        /// because of text order, and neither getter knows about the other.
        /// </summary>
        internal static string LOC_ID_OPTIONS_HIDE_CROWN {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_HIDE_CROWN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_HOST_IP {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_HOST_IP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_HOST_MODE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_HOST_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The language-name getters use the same shared resourceCulture as everything else, not
        /// the language they name. Reading LANGUAGE_GERMAN while resourceCulture selects French
        /// returns the entry for that name under the French culture.
        /// </summary>
        internal static string LOC_ID_OPTIONS_LANGUAGE_CHINESE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_CHINESE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_LANGUAGE_ENGLISH {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_ENGLISH", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_LANGUAGE_FRENCH {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_FRENCH", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_LANGUAGE_GERMAN {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_GERMAN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_LANGUAGE_PORTUGUESE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_PORTUGUESE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_LANGUAGE_RUSSIAN {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_RUSSIAN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_LANGUAGE_SPANISH {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_SPANISH", resourceCulture);
            }
        }
        
        /// <summary>
        /// LANGUAGE_TITLE sorts after the individual language names only because 'T' follows 'S' in
        /// SPANISH. The order has no run-time meaning.
        /// </summary>
        internal static string LOC_ID_OPTIONS_LANGUAGE_TITLE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_LANGUAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_MOUSE_SENSITIVITY {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_MOUSE_SENSITIVITY", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_MUSIC_VOLUME {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_MUSIC_VOLUME", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_NETWORK_SETTINGS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_NETWORK_SETTINGS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_PAUSED {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_PAUSED", resourceCulture);
            }
        }
        
        /// <summary>
        /// PAUSED2 is its own entry, not a variant computed from PAUSED. The two literals are
        /// separate names, so neither read returns the other's text. The shorter name is listed
        /// first because it is a prefix of the longer.
        /// </summary>
        internal static string LOC_ID_OPTIONS_PAUSED2 {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_PAUSED2", resourceCulture);
            }
        }
        
        /// <summary>
        /// PLAY_ALWAYS, PLAY_NEVER and PLAY_ONCE are three independent lookups. These getters take
        /// no input, so which of them gets shown is decided by the caller, not here.
        /// </summary>
        internal static string LOC_ID_OPTIONS_PLAY_ALWAYS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_PLAY_ALWAYS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_PLAY_NEVER {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_PLAY_NEVER", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_PLAY_ONCE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_PLAY_ONCE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_PORT {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_PORT", resourceCulture);
            }
        }
        
        /// <summary>
        /// QUIT_GAME, QUIT_MISSION, QUIT_TUTORIAL and RESTART_MISSION each have a matching _CONFIRM
        /// name. Every confirm text is read by its own getter, so changing one half of a pair
        /// leaves the other untouched.
        /// </summary>
        internal static string LOC_ID_OPTIONS_QUIT_GAME {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_QUIT_GAME", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_QUIT_GAME_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_QUIT_GAME_CONFIRM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_QUIT_MISSION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_QUIT_MISSION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_QUIT_MISSION_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_QUIT_MISSION_CONFIRM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_QUIT_TUTORIAL {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_QUIT_TUTORIAL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_QUIT_TUTORIAL_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_QUIT_TUTORIAL_CONFIRM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_REDUCE_EFFECTS {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_REDUCE_EFFECTS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_RESET_DEFAULT {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_RESET_DEFAULT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_RESOLUTION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_RESOLUTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_RESOLUTION_WARNING_FULL {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_RESOLUTION_WARNING_FULL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_RESTART_MISSION {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_RESTART_MISSION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_RESTART_MISSION_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_RESTART_MISSION_CONFIRM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_RESUME {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_RESUME", resourceCulture);
            }
        }
        
        /// <summary>
        /// SAME_CLASS_UNLOCKED is looked up independently of ALLOW_SAME_CLASS and its description
        /// above. Reading it neither requires nor triggers a read of those names.
        /// </summary>
        internal static string LOC_ID_OPTIONS_SAME_CLASS_UNLOCKED {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_SAME_CLASS_UNLOCKED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_SFX_VOLUME {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_SFX_VOLUME", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_SHOW_CROWN {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_SHOW_CROWN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_SKIP_CUTSCENE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_SKIP_CUTSCENE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_OPTIONS_SKIP_DIALOGUE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_SKIP_DIALOGUE", resourceCulture);
            }
        }
        
        /// <summary>
        /// C# rejects a property name that already exists anywhere in the partial LocStrings class,
        /// so a repeated property name fails the build. Two differently named properties passing
        /// the same literal would both compile and return the same entry.
        /// </summary>
        internal static string LOC_ID_OPTIONS_SKIP_GAME_DIALOGUE {
            get {
                return ResourceManager.GetString("LOC_ID_OPTIONS_SKIP_GAME_DIALOGUE", resourceCulture);
            }
        }
    }
}
