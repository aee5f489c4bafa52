/*
 * Exposes localized text for load-screen flavour lines, map names, menu and control labels,
 * miscellaneous messages, and character, enemy and item names as read-only static string
 * properties of the partial LocStrings class. Each getter passes a key literal identical to its
 * own property name to ResourceManager.GetString, together with resourceCulture, so the text
 * returned depends on the culture held at the moment of the read. Nothing is cached in these
 * properties: each read is a fresh lookup, and a key with no matching resource entry comes back as
 * null. The key literals are plain strings, so the compiler cannot check them against the resource
 * entries.
 */
namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        /// <summary>
        /// These getters keep no state of their own and read ResourceManager and resourceCulture
        /// only when called. Changing resourceCulture between two reads of the same property can
        /// therefore return two different translations, and a caller that stores the returned
        /// string keeps the old text after a culture change.
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_7 {
            get {
                // Lookup matches this literal, not the property name, against resource entry
                // names. Renaming the property alone leaves lookup working, while a typo in the
                // literal makes GetString find nothing and return null. With resourceCulture set
                // to fr-FR, for example, GetString tries fr-FR resources, then fr, then the
                // neutral resources, and returns the first match.
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// No getter here takes an index. Choosing among numbered entries such as 7, 8 and 9 means
        /// picking one of these properties, or building the same key string and calling
        /// ResourceManager.GetString directly.
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_8 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_8", resourceCulture);
            }
        }
        
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_9 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// Map name keys follow the same pattern. W01 and W01a are distinct entries, so a missing
        /// W01a translation does not fall back to W01: fallback runs across cultures, not across
        /// keys.
        /// </summary>
        internal static string LOC_ID_MAP_NAMES_W01 {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MAP_NAMES_W01a {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W01a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MAP_NAMES_W02 {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MAP_NAMES_W03 {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MAP_NAMES_W04 {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W04", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MAP_NAMES_W05 {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W05", resourceCulture);
            }
        }
        
        /// <summary>
        /// W99, W99a and W99b likewise resolve independently of one another. Each read costs one
        /// resource lookup.
        /// </summary>
        internal static string LOC_ID_MAP_NAMES_W99 {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W99", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MAP_NAMES_W99a {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W99a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MAP_NAMES_W99b {
            get {
                return ResourceManager.GetString("LOC_ID_MAP_NAMES_W99b", resourceCulture);
            }
        }
        
        /// <summary>
        /// Menu and control labels begin here. The getters return the stored string as-is, so any
        /// placeholder or glyph markup inside a translation reaches the caller untouched, for the
        /// caller to interpret.
        /// </summary>
        internal static string LOC_ID_MENU_ANY_BUTTON {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_ANY_BUTTON", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_CONFIG_ATTACK {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_CONFIG_ATTACK", resourceCulture);
            }
        }
        
        /// <summary>
        /// Confirmation prompts are plain strings as well, and nothing here formats them. If an
        /// entry holds composite-format placeholders, the caller has to fill them with
        /// string.Format and supply enough arguments, or a FormatException follows.
        /// </summary>
        internal static string LOC_ID_MENU_CONFIRM_CONTROL_RESET {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_CONFIRM_CONTROL_RESET", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_CONFIRM_EXIT_GAME {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_CONFIRM_EXIT_GAME", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_DEAD_ZONE {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_DEAD_ZONE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_DELETE {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_DELETE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_KEY_BINDINGS {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_KEY_BINDINGS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The doubled MENU in this key and its neighbours is part of the entry name. The literal
        /// must keep it to match.
        /// </summary>
        internal static string LOC_ID_MENU_MENU_CANCEL {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MENU_CANCEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MENU_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MENU_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four MENU_MENU direction keys and the four MENU_MOVE direction keys further down are
        /// eight separate entries. A translation can word each one differently, and a null from one
        /// has no effect on the others.
        /// </summary>
        internal static string LOC_ID_MENU_MENU_DOWN {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MENU_DOWN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MENU_LEFT {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MENU_LEFT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MENU_RIGHT {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MENU_RIGHT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MENU_UP {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MENU_UP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MOVE {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MOVE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MOVE_DOWN {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MOVE_DOWN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MOVE_LEFT {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MOVE_LEFT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MOVE_RIGHT {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MOVE_RIGHT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_MOVE_UP {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_MOVE_UP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_PAUSE {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_PAUSE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_PRESS_START_TO_JOIN {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_PRESS_START_TO_JOIN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_RELOAD {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_RELOAD", resourceCulture);
            }
        }
        
        /// <summary>
        /// SPELLA, SPELLB and SPELLY each read their own entry. Adding another variant takes both a
        /// new resource entry and a matching getter.
        /// </summary>
        internal static string LOC_ID_MENU_SPELLA {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_SPELLA", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_SPELLB {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_SPELLB", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_SPELLY {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_SPELLY", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_START_GAME_XBOX {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_START_GAME_XBOX", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_SWAP_CHARACTERS {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_SWAP_CHARACTERS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENU_UNUSED {
            get {
                return ResourceManager.GetString("LOC_ID_MENU_UNUSED", resourceCulture);
            }
        }
        
        /// <summary>
        /// MENUSCREEN keys are apart from the MENU keys above. LOC_ID_MENUSCREEN_DELETE and
        /// LOC_ID_MENU_DELETE are two entries, so editing one translation does not change the
        /// other.
        /// </summary>
        internal static string LOC_ID_MENUSCREEN_BACK {
            get {
                return ResourceManager.GetString("LOC_ID_MENUSCREEN_BACK", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENUSCREEN_CONFIRM {
            get {
                return ResourceManager.GetString("LOC_ID_MENUSCREEN_CONFIRM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENUSCREEN_DELETE {
            get {
                return ResourceManager.GetString("LOC_ID_MENUSCREEN_DELETE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENUSCREEN_INVITE {
            get {
                return ResourceManager.GetString("LOC_ID_MENUSCREEN_INVITE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MENUSCREEN_NAVIGATE {
            get {
                return ResourceManager.GetString("LOC_ID_MENUSCREEN_NAVIGATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CHARON entries under MISC are distinct from LOC_ID_NAME_CHARON_1 further down. The
        /// keys share a word but no lookup.
        /// </summary>
        internal static string LOC_ID_MISC_CHARON_DEMENTIA {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_CHARON_DEMENTIA", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_CHARON_GLAUCOMA {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_CHARON_GLAUCOMA", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_CHARON_MONOCHROMACY {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_CHARON_MONOCHROMACY", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_CHARON_VERTIGO {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_CHARON_VERTIGO", resourceCulture);
            }
        }
        
        /// <summary>
        /// CHECKPOINT and CHECKPOINT_CAPS are stored as two entries. A translation can therefore
        /// supply its own capitalised form instead of relying on culture-specific ToUpper rules
        /// applied to the plain entry.
        /// </summary>
        internal static string LOC_ID_MISC_CHECKPOINT {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_CHECKPOINT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_CHECKPOINT_CAPS {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_CHECKPOINT_CAPS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three COEUS keys are independent lookups. A caller switching among them by state
        /// reads one entry per access.
        /// </summary>
        internal static string LOC_ID_MISC_COEUS_ANALYZING {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_COEUS_ANALYZING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_COEUS_EXHAUSTING {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_COEUS_EXHAUSTING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_COEUS_UPGRADING {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_COEUS_UPGRADING", resourceCulture);
            }
        }
        
        /// <summary>
        /// Numbered DREAM keys run from 2 to 5 here, and the remaining DREAM keys are words. Both
        /// kinds are looked up in the same way, and a number with no entry would come back as null.
        /// </summary>
        internal static string LOC_ID_MISC_DREAM_2 {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_3 {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_4 {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_5 {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_ATTACK {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_ATTACK", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_CROSS {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_CROSS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_EAST {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_EAST", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_EMPOWER {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_EMPOWER", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_EXPLOSION {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_EXPLOSION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_LIGHTNING {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_LIGHTNING", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOC_ID_MISC_DREAM_NONE is an ordinary entry. Provided the resource exists, it returns
        /// that entry's translated text rather than null.
        /// </summary>
        internal static string LOC_ID_MISC_DREAM_NONE {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_NONE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_NORTH {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_NORTH", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_SHRINK {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_SHRINK", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_SILENCE {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_SILENCE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_SLOW {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_SLOW", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_SOUTH {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_SOUTH", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_SUMMON {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_SUMMON", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_SUN {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_SUN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_WEST {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_WEST", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_DREAM_WIND {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_DREAM_WIND", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_IDEOLOGY {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_IDEOLOGY", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing underscore in this key, in LOC_ID_MISC_MINITAURS_ETC_ and in
        /// LOC_ID_MISC_REVIVING_ belongs to the entry name. Dropping it from the literal would make
        /// GetString miss the entry and return null.
        /// </summary>
        internal static string LOC_ID_MISC_INDICATORS_ {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_INDICATORS_", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_MINITAURS_ETC_ {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_MINITAURS_ETC_", resourceCulture);
            }
        }
        
        /// <summary>
        /// MISSION_COMPLETE and MISSION_FAILED are separate lookups. A caller that picks one by
        /// outcome reads only that one, so only that entry needs a translation present to avoid
        /// null.
        /// </summary>
        internal static string LOC_ID_MISC_MISSION_COMPLETE {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_MISSION_COMPLETE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_MISSION_FAILED {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_MISSION_FAILED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_MISC_REVIVING_ {
            get {
                return ResourceManager.GetString("LOC_ID_MISC_REVIVING_", resourceCulture);
            }
        }
        
        /// <summary>
        /// NAME keys begin here and end in a _1 suffix. The suffix is part of the entry name and
        /// must stay in the literal.
        /// </summary>
        internal static string LOC_ID_NAME_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ALARM01_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ALARM01_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ALARM01_11 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ALARM01_11", resourceCulture);
            }
        }
        
        /// <summary>
        /// ARTILLERIST and several families below come in A, B, E and MB variants, each its own
        /// entry. Adding a variant to one family adds nothing to the others, and a missing variant
        /// yields null rather than the A text.
        /// </summary>
        internal static string LOC_ID_NAME_ARTILLERIST_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ARTILLERIST_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ARTILLERIST_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ARTILLERIST_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ARTILLERIST_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ARTILLERIST_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ARTILLERIST_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ARTILLERIST_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ARTILLERY01_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ARTILLERY01_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ARTILLERY02_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ARTILLERY02_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BLACKMASK_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BLACKMASK_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BLACKMASK_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BLACKMASK_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BLACKMASK_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BLACKMASK_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BLACKMASK_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BLACKMASK_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BOB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BOB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BUFFER_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BUFFER_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BUFFER_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BUFFER_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BUFFER_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BUFFER_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_BUFFER_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_BUFFER_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_C_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_C_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_CHARON_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_CHARON_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_COMPUTER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_COMPUTER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_CRONUS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_CRONUS_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ENGINEER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ENGINEER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_FIGHTER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_FIGHTER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_FURIES_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_FURIES_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_G_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_G_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GIANTBRUTE_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GIANTBRUTE_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GIANTBRUTE_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GIANTBRUTE_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GIANTBRUTE_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GIANTBRUTE_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GIANTBRUTE_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GIANTBRUTE_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GRENADIER_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GRENADIER_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GRENADIER_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GRENADIER_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GRENADIER_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GRENADIER_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_GRENADIER_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_GRENADIER_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HEXXER_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HEXXER_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HEXXER_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HEXXER_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HEXXER_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HEXXER_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HEXXER_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HEXXER_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HOPLITE_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HOPLITE_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HOPLITE_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HOPLITE_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HOPLITE_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HOPLITE_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_HOPLITE_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_HOPLITE_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_JOURNAL_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_JOURNAL_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_KEY_1_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_KEY_1_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_KEY_2_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_KEY_2_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_KEY_3_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_KEY_3_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// KEY_1_1 through KEY_3_1 use upper-case KEY, while this key uses Key. The literal must
        /// copy the entry name's case exactly, because ResourceManager compares names
        /// case-sensitively unless its IgnoreCase property is set.
        /// </summary>
        internal static string LOC_ID_NAME_Key_4_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_Key_4_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LEECH_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LEECH_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LEECH_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LEECH_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LEECH_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LEECH_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LEECH_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LEECH_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LYCAON_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LYCAON_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LYCAON_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LYCAON_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LYCAON_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LYCAON_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_LYCAON_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LYCAON_MB_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOC_ID_NAME_LYCAON_MB2_1 is a fifth LYCAON entry beside the A, B, E and MB ones, and is
        /// read the same way.
        /// </summary>
        internal static string LOC_ID_NAME_LYCAON_MB2_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_LYCAON_MB2_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MAN_FURIES_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MAN_FURIES_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MGTURRET_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MGTURRET_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MGTURRET_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MGTURRET_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MGTURRET_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MGTURRET_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MGTURRET_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MGTURRET_MB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MINITAUR_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MINITAUR_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MINITAUR_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MINITAUR_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MINITAUR_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MINITAUR_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MINITAUR_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MINITAUR_MB_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOC_ID_NAME_MINOTAUR_1 and LOC_ID_NAME_MINOTAUR_A_1 are the only MINOTAUR keys here.
        /// They are separate from the MINITAUR family above despite the similar spelling.
        /// </summary>
        internal static string LOC_ID_NAME_MINOTAUR_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MINOTAUR_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_MINOTAUR_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_MINOTAUR_A_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOC_ID_NAME_NOT_BOB_1 and LOC_ID_NAME_BOB_1 are two entries with no shared lookup, so
        /// each can be translated on its own.
        /// </summary>
        internal static string LOC_ID_NAME_NOT_BOB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_NOT_BOB_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_NOTE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_NOTE_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_PEDDLER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_PEDDLER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_PROMETHEUS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_PROMETHEUS_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PROMNOTE keys embed W03 and a sequence 01 to 04 inside the name. Those digits are
        /// only text in the key, so iterating over them means building each key string and calling
        /// GetString directly.
        /// </summary>
        internal static string LOC_ID_NAME_PROMNOTE_W03_01_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_PROMNOTE_W03_01_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_PROMNOTE_W03_02_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_PROMNOTE_W03_02_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_PROMNOTE_W03_03_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_PROMNOTE_W03_03_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_PROMNOTE_W03_04_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_PROMNOTE_W03_04_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_RADIO_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_RADIO_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_ROBOT01_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_ROBOT01_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// A traced read: with resourceCulture null, GetString uses the current UI culture. If that
        /// is de-DE, it tries de-DE, then de, then the neutral resources for
        /// LOC_ID_NAME_SCORPION_1.
        /// </summary>
        internal static string LOC_ID_NAME_SCORPION_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SCORPION_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SCOUT01_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SCOUT01_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SHIELDKNIGHT_A_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SHIELDKNIGHT_A_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SHIELDKNIGHT_B_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SHIELDKNIGHT_B_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SHIELDKNIGHT_E_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SHIELDKNIGHT_E_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_NAME_SHIELDKNIGHT_MB_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SHIELDKNIGHT_MB_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last getter in the class body. A new string is added by copying this shape
        /// with a key literal that exactly matches a resource entry; otherwise reads return null.
        /// </summary>
        internal static string LOC_ID_NAME_SHOPKEEP_1 {
            get {
                return ResourceManager.GetString("LOC_ID_NAME_SHOPKEEP_1", resourceCulture);
            }
        }
    }
}
