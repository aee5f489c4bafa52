/*
 * Serves localized text for squad names, fight-start messages, status texts, class titles,
 * title-screen entries and tutorial messages as static read-only string properties of the
 * LocStrings partial class. Each property forwards one fixed key literal, together with the
 * class's shared resourceCulture, to the class's ResourceManager.GetString and returns whatever
 * comes back. Nothing is stored at this level, so every read repeats the lookup and reflects the
 * value of resourceCulture at that moment. The properties share no state with each other and need
 * no call order; only the spelling of each key literal links a property to its resource entry.
 */
namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        /// <summary>
        /// The key literal, not the property name, decides the lookup. Renaming the property leaves
        /// the resource entry untouched, but changing one character in the string makes the getter
        /// stop finding its entry.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W01_SubBoss_02 {
            get {
                // With a standard ResourceManager, a null resourceCulture means the current UI
                // culture is used. A culture such as fr-FR is tried first, then fr, then the
                // neutral resources, so a key missing from a satellite set still yields the
                // neutral text.
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_SubBoss_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the mixed case of the property name. ResourceManager name matching is
        /// case-sensitive unless IgnoreCase is set, so LOC_ID_SQUAD_NAME_W01_TITANBOSS_01 would not
        /// match this entry.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W01_TitanBoss_01 {
            get {
                // If the key is absent from every resource set found along the culture chain, a
                // standard ResourceManager returns null rather than throwing. Callers that
                // concatenate, measure or draw this text should be ready for a null result.
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_TitanBoss_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W02 numbered keys run from _01 to _04 with no gaps. A new entry needs a property
        /// here and also a matching resource entry, because the property only forwards its key
        /// string.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W02_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// Infixes such as Key_, Special_, SubBoss_ and TitanBoss_ are ordinary characters inside
        /// the key. The lookup does no grouping, so this entry has no tie to the numbered W02
        /// entries beyond the shared prefix.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W02_Key_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_Key_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_Special_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_Special_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// SubBoss_01 and SubBoss_02 are looked up independently. A missing SubBoss_02 translation
        /// falls back only along the culture chain for that same key, never to SubBoss_01.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W02_SubBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_SubBoss_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_SubBoss_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_SubBoss_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_TitanBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_TitanBoss_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_TitanBoss_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_TitanBoss_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// The a and b suffixes make LOC_ID_SQUAD_NAME_W02_TitanBoss_02a a distinct key, not a
        /// variant of ..._02. If ..._02a is missing, the result is null or text for the same key
        /// from a fallback culture, never the ..._02 text.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W02_TitanBoss_02a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_TitanBoss_02a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W02_TitanBoss_02b {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W02_TitanBoss_02b", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W03 numbered keys follow the same _01 to _04 pattern as W02, with each entry fetched
        /// from the same shared ResourceManager and culture.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W03_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_04", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_Key_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_Key_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_Special_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_Special_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// W03 has Special_01 and Special_04 but no _02 or _03 property. The getters never compute
        /// or step through these numbers, so the gap has no effect on lookups.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W03_Special_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_Special_04", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_SubBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_SubBoss_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_SubBoss_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_SubBoss_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_TitanBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_TitanBoss_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lettered TitanBoss_01a, _01b and _01c keys work like the W02 lettered keys: each one
        /// needs its own resource entry, and none of them reads the unlettered ..._01.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W03_TitanBoss_01a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_TitanBoss_01a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_TitanBoss_01b {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_TitanBoss_01b", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W03_TitanBoss_01c {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W03_TitanBoss_01c", resourceCulture);
            }
        }
        
        /// <summary>
        /// Most W04 keys come in pairs of a plain key and an a-suffixed key: 00/00a, 01/01a,
        /// 02/02a, 04/04a, 05/05a, 07/07a and KeyGate_01/KeyGate_01a. Each member of a pair is
        /// fetched on its own, so a translation has to supply both.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W04_00 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_00", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_00a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_00a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_01a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_01a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_02a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_02a", resourceCulture);
            }
        }
        
        /// <summary>
        /// W04 jumps from _02 to _04 and later from _05 to _07. Only literal keys are used, so the
        /// missing numbers need no handling.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W04_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_04", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_04a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_04a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_05 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_05", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_05a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_05a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_07 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_07", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_07a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_07a", resourceCulture);
            }
        }
        
        /// <summary>
        /// KeyGate_ is a different infix from the Key_ used by W02 and W03. A lookup for
        /// LOC_ID_SQUAD_NAME_W04_Key_01 would not reach this entry.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W04_KeyGate_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_KeyGate_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_KeyGate_01a {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_KeyGate_01a", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_Special_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_Special_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// W04's SubBoss_01 and SubBoss_02 have the same naming shape as the W01 to W03 sub-boss
        /// keys but are separate resource entries.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W04_SubBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_SubBoss_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_SubBoss_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_SubBoss_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W04_TitanBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W04_TitanBoss_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W05 numbered keys _01 to _04 follow the same one-key-per-property pattern with no
        /// lettered variants.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W05_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W05_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W05_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W05_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W05_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W05_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W05_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W05_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// W05 has a TitanBoss_01 key but no SubBoss, Special or Key properties. Each squad key
        /// stands alone, so no getter depends on another group being present.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W05_TitanBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W05_TitanBoss_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four W99 Special keys embed Engineer, Fighter, Sniper and Tank, the same four words
        /// used by the LOC_ID_TITLE_ keys further down. The properties share no code, so that match
        /// exists only in the key spelling.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W99_Special_Engineer_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W99_Special_Engineer_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W99_Special_Fighter_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W99_Special_Fighter_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W99_Special_Sniper_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W99_Special_Sniper_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W99_Special_Tank_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W99_Special_Tank_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// W99_TitanBoss_01 ends the squad-name keys. It is fetched the same way as the other squad
        /// names, with no special handling for the W99 prefix.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W99_TitanBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W99_TitanBoss_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key ends in two underscores, and both are part of the name.
        /// LOC_ID_STARTING_THE_FIGHT_ with a single underscore is a different key and would not
        /// match.
        /// </summary>
        internal static string LOC_ID_STARTING_THE_FIGHT__ {
            get {
                return ResourceManager.GetString("LOC_ID_STARTING_THE_FIGHT__", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 1 follows the double underscore directly, which gives a key distinct from the one
        /// above. Reading either property never returns the other's text, even when its own entry
        /// is missing.
        /// </summary>
        internal static string LOC_ID_STARTING_THE_FIGHT__1 {
            get {
                return ResourceManager.GetString("LOC_ID_STARTING_THE_FIGHT__1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The status-text keys share the LOC_ID_STATUS_TEXTS_ prefix. Each getter still passes its
        /// full key string, so shortening the prefix in one literal would break only that property.
        /// </summary>
        internal static string LOC_ID_STATUS_TEXTS_AIR_CRIT {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_AIR_CRIT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The value is returned as stored. Any placeholders inside the text are not filled in
        /// here, so callers that format the string must supply the arguments themselves.
        /// </summary>
        internal static string LOC_ID_STATUS_TEXTS_AMMO_MAX {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_AMMO_MAX", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_ARMOR_SHRED {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_ARMOR_SHRED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_BLOCK {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_BLOCK", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_BURNED {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_BURNED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_CAMP {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_CAMP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_COOLDOWN {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_COOLDOWN", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOC_ID_STATUS_TEXTS_COOLDOWN and LOC_ID_STATUS_TEXTS_COOLDOWNS_RESET are matched as
        /// whole names, not as prefixes. Reading COOLDOWN never returns the reset text.
        /// </summary>
        internal static string LOC_ID_STATUS_TEXTS_COOLDOWNS_RESET {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_COOLDOWNS_RESET", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_COUNTER {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// COUNTER_MISS is a separate entry from both COUNTER above and MISS below. A missing
        /// COUNTER_MISS translation does not borrow from either one.
        /// </summary>
        internal static string LOC_ID_STATUS_TEXTS_COUNTER_MISS {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_COUNTER_MISS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_DISABLED {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_DISABLED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_DIZZY {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_DIZZY", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_DOOM {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_DOOM", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_ENRAGED {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_ENRAGED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_GLANCE {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_GLANCE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_HASTE {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_HASTE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_HELP {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_HELP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_IMMUNE {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_IMMUNE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_INVINCIBLE {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_INVINCIBLE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_MISS {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_MISS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_POWER_BOOST {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_POWER_BOOST", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties are sorted alphabetically with underscore before letters, which is why
        /// RELOAD_SHOUT precedes RELOADING. A strict ordinal sort would reverse that pair, because
        /// '_' has a higher code than 'I'. Position in the class has no run-time effect, since
        /// lookup is by key alone.
        /// </summary>
        internal static string LOC_ID_STATUS_TEXTS_RELOAD_SHOUT {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_RELOAD_SHOUT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_RELOADING {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_RELOADING", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_REVIVE {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_REVIVE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_SHIELD_BREAK {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_SHIELD_BREAK", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_SILENCE {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_SILENCE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_SLOWED {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_SLOWED", resourceCulture);
            }
        }
        
        /// <summary>
        /// STUN_CRIT and STUNNED differ after STUN, so they are unrelated entries. The underscore
        /// ordering puts STUN_CRIT first.
        /// </summary>
        internal static string LOC_ID_STATUS_TEXTS_STUN_CRIT {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_STUN_CRIT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_STUNNED {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_STUNNED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_STATUS_TEXTS_SURVIVOR {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_SURVIVOR", resourceCulture);
            }
        }
        
        /// <summary>
        /// VULNERABLE closes the status-text group. Like the others, it returns null for a key
        /// missing from every resource set found along the culture chain, so status-text callers
        /// share that edge case.
        /// </summary>
        internal static string LOC_ID_STATUS_TEXTS_VULNERABLE {
            get {
                return ResourceManager.GetString("LOC_ID_STATUS_TEXTS_VULNERABLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LOC_ID_TITLE_ keys end in _1. A LOC_ID_TITLE_ENGINEER key without the suffix would
        /// be a different entry and would not be found through this property.
        /// </summary>
        internal static string LOC_ID_TITLE_ENGINEER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TITLE_ENGINEER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLE_FIGHTER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TITLE_FIGHTER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLE_SNIPER_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TITLE_SNIPER_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLE_TANK_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TITLE_TANK_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// TITLE_ keys sort before TITLESCREEN_ keys because underscore is ordered before letters.
        /// In ordinal order, 'S' would come first.
        /// </summary>
        internal static string LOC_ID_TITLESCREEN_CREDITS {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_CREDITS", resourceCulture);
            }
        }
        
        /// <summary>
        /// EXIT here and QUIT below are two keys with their own entries. Neither getter aliases the
        /// other, so each needs its own translation.
        /// </summary>
        internal static string LOC_ID_TITLESCREEN_EXIT {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_EXIT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLESCREEN_EXTRAS {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_EXTRAS", resourceCulture);
            }
        }
        
        /// <summary>
        /// OFFLINE and ONLINE are fetched independently. Code that switches between them has to
        /// choose the property, because neither getter takes a parameter.
        /// </summary>
        internal static string LOC_ID_TITLESCREEN_OFFLINE {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_OFFLINE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLESCREEN_ONLINE {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_ONLINE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLESCREEN_OPTIONS {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_OPTIONS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLESCREEN_PLAY {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_PLAY", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TITLESCREEN_QUIT {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_QUIT", resourceCulture);
            }
        }
        
        /// <summary>
        /// START_TO_PLAY is a separate key from PLAY above. Underscores inside the key, as in the
        /// two-underscore key earlier, are part of the name and must match exactly.
        /// </summary>
        internal static string LOC_ID_TITLESCREEN_START_TO_PLAY {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_START_TO_PLAY", resourceCulture);
            }
        }
        
        /// <summary>
        /// TRAILER ends the title-screen keys, of which there are ten, CREDITS through TRAILER.
        /// </summary>
        internal static string LOC_ID_TITLESCREEN_TRAILER {
            get {
                return ResourceManager.GetString("LOC_ID_TITLESCREEN_TRAILER", resourceCulture);
            }
        }
        
        /// <summary>
        /// Numbered tutorial keys such as BASIC_ATTACK_1 to _3 are separate properties, with no
        /// indexed accessor. Code that shows them in sequence must name each property, or build the
        /// key string itself and call ResourceManager.GetString with resourceCulture.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_BASIC_ATTACK_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_BASIC_ATTACK_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_BASIC_ATTACK_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_BASIC_ATTACK_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_BASIC_ATTACK_3 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_BASIC_ATTACK_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// BOARD_1 to BOARD_3 follow the same one-key-per-step pattern. Skipping a step means
        /// skipping its property, because nothing here links _1 to _2.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_BOARD_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_BOARD_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_BOARD_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_BOARD_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_BOARD_3 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_BOARD_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The engineer tutorial keys use ability-style suffixes, BIGSHOT, PISTOL, ROLL and TURRET,
        /// rather than numbers. Each is looked up by its exact literal.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_ENGINEER_BIGSHOT {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_ENGINEER_BIGSHOT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_ENGINEER_PISTOL {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_ENGINEER_PISTOL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_ENGINEER_ROLL {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_ENGINEER_ROLL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_ENGINEER_TURRET {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_ENGINEER_TURRET", resourceCulture);
            }
        }
        
        /// <summary>
        /// EQUIPMENT_1 to _3 and EQUIPMENT_WALL_1 to _3 are six distinct keys. EQUIPMENT_WALL_1 is
        /// not a continuation of EQUIPMENT_1 for lookup purposes.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_EQUIPMENT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_EQUIPMENT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_EQUIPMENT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_EQUIPMENT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_EQUIPMENT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_EQUIPMENT_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_EQUIPMENT_WALL_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_EQUIPMENT_WALL_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_EQUIPMENT_WALL_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_EQUIPMENT_WALL_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_EQUIPMENT_WALL_3 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_EQUIPMENT_WALL_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOC_ID_TUTORIAL_FIGHTER_COUNTER and LOC_ID_STATUS_TEXTS_COUNTER are unrelated entries
        /// despite the shared word. Changing one translation leaves the other as it was.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_FIGHTER_COUNTER {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FIGHTER_COUNTER", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FIGHTER_HAMMER {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FIGHTER_HAMMER", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FIGHTER_LEAP {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FIGHTER_LEAP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FIGHTER_SPIN {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FIGHTER_SPIN", resourceCulture);
            }
        }
        
        /// <summary>
        /// FIRST_MASTERY_1 is its own key. It is not the first item of the MASTERY_1 to _3 series
        /// further down, and the two never fall back to each other.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_FIRST_MASTERY_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FIRST_MASTERY_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FORCE_TALK_PROMETHEUS {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FORCE_TALK_PROMETHEUS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 2 is appended with no separator, unlike the _1 style used elsewhere. A lookup
        /// spelled LOC_ID_TUTORIAL_FORCE_TALK_PROMETHEUS_2 would not match this entry.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_FORCE_TALK_PROMETHEUS2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FORCE_TALK_PROMETHEUS2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FORCE_UNLOCK_PROMETHEUS {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FORCE_UNLOCK_PROMETHEUS", resourceCulture);
            }
        }
        
        /// <summary>
        /// FOUND_EQUIPMENT_1 to _4 are independent keys, separate from the EQUIPMENT_ tutorial keys
        /// above even though both contain EQUIPMENT.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_FOUND_EQUIPMENT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FOUND_EQUIPMENT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FOUND_EQUIPMENT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_FOUND_EQUIPMENT_4 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// GAME_TWEAKS has only a _1 key. The suffix is still required, because the lookup uses the
        /// whole literal.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_GAME_TWEAKS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_GAME_TWEAKS_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_INDICATORS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_INDICATORS_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_INTERRUPT_COMBO_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_INTERRUPT_COMBO_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_INTERRUPT_COMBO_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_INTERRUPT_COMBO_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// LEVELING_1 to LEVELING_7 form the longest numbered tutorial run. Each of the seven is a
        /// separate GetString call with no shared lookup.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_LEVELING_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_LEVELING_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_LEVELING_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_LEVELING_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_LEVELING_3 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_LEVELING_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_LEVELING_4 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_LEVELING_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_LEVELING_5 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_LEVELING_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_LEVELING_6 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_LEVELING_6", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_LEVELING_7 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_LEVELING_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// MASTERY_1 to _3 return text only for their exact keys, separate from FIRST_MASTERY_1
        /// above.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_MASTERY_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_MASTERY_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_MASTERY_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_MASTERY_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_MASTERY_3 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_MASTERY_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// MINITAURS_ETC_1 and _2 keep the key spelling as written. Any resource entry must use
        /// exactly this spelling for the lookup to succeed.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_MINITAURS_ETC_1 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_MINITAURS_ETC_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_MINITAURS_ETC_2 {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_MINITAURS_ETC_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The controller and keyboard variants are two keys. Choosing between them is left to the
        /// caller, because neither getter looks at input devices.
        /// </summary>
        internal static string LOC_ID_TUTORIAL_MOVE_CONTROLLER {
            get {
                return ResourceManager.GetString("LOC_ID_TUTORIAL_MOVE_CONTROLLER", resourceCulture);
            }
        }
        
        internal static string LOC_ID_TUTORIAL_MOVE_KEYBOARD {
            get {
                // Because the value is fetched on each read rather than stored, reading these
                // properties every frame repeats the lookup each time. A caller that needs the
                // string often can keep the result until resourceCulture changes.
                return ResourceManager.GetString("LOC_ID_TUTORIAL_MOVE_KEYBOARD", resourceCulture);
            }
        }
    }
}
