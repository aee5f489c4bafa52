/*
 * Exposes localized skill-description text as read-only static string properties of the partial
 * LocStrings class, one property per resource key. Each getter passes its own literal key and the
 * class-level resourceCulture to ResourceManager.GetString and returns the result unchanged. The
 * text a caller gets therefore depends on the culture in effect at the moment of the read. No
 * state is kept here beyond the shared ResourceManager and resourceCulture members, so the
 * properties can be read in any order and any number of times.
 */
namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        /// <summary>
        /// The key literal in the getter repeats the property name, but the lookup uses only the
        /// literal. Renaming the property alone leaves the resource binding unchanged. Editing the
        /// literal alone points the property at a different, possibly absent, entry.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W04_02 {
            get {
                // GetString tries the requested culture first, then its neutral parent, then the
                // default resources. For example, with culture fr-CA it tries fr-CA, then fr, then
                // the default set, and returns null if none of them holds this key.
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W04_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// W05_01 and W05_02 are separate keys, and nothing here builds a key from the number. A
        /// further entry such as W05_03 needs its own property before code can read it through this
        /// class.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W05_01 {
            get {
                // When resourceCulture is null, GetString uses the current thread's UI culture.
                // The same property can then return different text on threads whose UI cultures
                // differ.
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W05_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W05_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W05_02", resourceCulture);
            }
        }
        
        /// <summary>
        /// W99_01 is only a different key string. The lookup treats it exactly like the W04 and W05
        /// entries above, with no special handling for the higher number.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_CrystalShard_W99_01 {
            get {
                // Every read performs a fresh lookup and no field here stores the result. If
                // resourceCulture changes between two reads, the second read reflects the new
                // culture. Any caching happens inside ResourceManager's own resource sets.
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_CrystalShard_W99_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property has only a getter, so assigning to it does not compile. Wording changes
        /// belong in the resource data, not in this code.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Dog_All {
            get {
                // If GetString finds no usable resource set for the requested culture or the
                // neutral fallback, it throws MissingManifestResourceException instead of
                // returning null. This getter does not catch that exception, so it reaches the
                // caller.
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Dog_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_DogPuzzle_All {
            get {
                // If the entry stored under this key is not a string, GetString throws
                // InvalidOperationException. The getter performs no conversion and catches
                // nothing.
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_DogPuzzle_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null result from a missing key passes straight through to the caller. Concatenating it
        /// with + yields the other operand alone, but reading a member such as Length throws
        /// NullReferenceException.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Dud_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Dud_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys with the Eng_ prefix span several sub-groups, such as BigShot, Pistol, Turret and
        /// UpgradeUnlock. All of them resolve the same way and differ only in the key string.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_BigShot_Burn {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_BigShot_Burn", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_BigShot_LastShot {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_BigShot_LastShot", resourceCulture);
            }
        }
        
        /// <summary>
        /// ENG_Eng uses upper-case ENG, while the neighbouring keys use Eng. ResourceManager
        /// matches case-sensitively unless IgnoreCase is set, so these are distinct entries.
        /// Changing the case in this literal would look up a different key.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_ENG_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ENG_Eng", resourceCulture);
            }
        }
        
        /// <summary>
        /// ENG_Fight, ENG_Snp and ENG_Tank share the upper-case ENG spelling with ENG_Eng. A
        /// mismatch between any of these literals and the resource key shows up only as null at run
        /// time, not as a compile error.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_ENG_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ENG_Fight", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is a plain string literal, so the compiler does not check a typo in it against
        /// the resources. The first sign of such a mistake is a null result when the property is
        /// read.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Pistol_Capacity {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Pistol_Capacity", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Pistol_Range {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Pistol_Range", resourceCulture);
            }
        }
        
        /// <summary>
        /// The order of these properties has no effect on behaviour. Each one is resolved on its
        /// own, only when it is read.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Reload_Buff {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Reload_Buff", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Roll_Power {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Roll_Power", resourceCulture);
            }
        }
        
        /// <summary>
        /// Skill_A, Skill_B, Skill_X and Skill_Y form a four-key set under Eng. The same four
        /// suffixes recur under Fight, Snp and Tank, each as its own independent key.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Skill_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Skill_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Skill_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Skill_Y", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_ENG_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ENG_Snp", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_ENG_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_ENG_Tank", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Turret_Duration {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Turret_Duration", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_Turret_Range {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_Turret_Range", resourceCulture);
            }
        }
        
        /// <summary>
        /// UpgradeUnlock_A through UpgradeUnlock_Y reuse the Skill_ suffixes but are separate keys.
        /// An entry existing for Eng_Skill_A says nothing about whether Eng_UpgradeUnlock_A exists.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Eng_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// Equipment_All and Extra_All belong to the _All naming family. The lookup gives that
        /// suffix no special scope or fallback, and the string is matched as written.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Equipment_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Equipment_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Extra_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Extra_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key reaches the lookup unchanged, with its exact casing and underscores. Setting
        /// IgnoreCase on the ResourceManager would relax only letter case, not underscores or
        /// spelling.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Counter_Duration {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Counter_Duration", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Counter_Speed {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Counter_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Hammer_Buff and Hammer_CD are looked up by their full names. There is no prefix-based
        /// lookup, so each key must exist in the resource data on its own.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Hammer_Buff {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Hammer_Buff", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Hammer_CD {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Hammer_CD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Leap_Radius {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Leap_Radius", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Leap_Shred {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Leap_Shred", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fight_Skill_A follows the same four-suffix shape as the Eng set. A missing entry for one
        /// suffix affects only that property; the other three still resolve normally.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Skill_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Skill_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Skill_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Skill_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// Any figures in the returned text come word for word from the resource entry. This getter
        /// neither formats the text nor inserts computed values into it.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Spin_DmgReduction {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Spin_DmgReduction", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_Spin_Duration {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_Spin_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Fight_UpgradeUnlock_ keys mirror the Eng ones suffix for suffix. Each resolves
        /// independently through the same culture fallback.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Fight_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gold_Gain_All is a single key with no per-group variants among these properties. The
        /// same text is returned wherever it is read, for a given culture.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Gold_Gain_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Gold_Gain_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// HP_All coexists with HP_Eng, HP_Fight, HP_Snp and HP_Tank. Nothing here falls back from
        /// a per-group key to HP_All, so a missing HP_Eng entry yields null rather than the HP_All
        /// text.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_HP_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_HP_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_HP_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_HP_Eng", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_HP_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_HP_Fight", resourceCulture);
            }
        }
        
        /// <summary>
        /// HP_Max_Regen_All and HP_Regen_Speed_All share words but are unrelated keys. Matching is
        /// on the whole string, never on parts of it.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_HP_Max_Regen_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_HP_Max_Regen_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_HP_Regen_Speed_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_HP_Regen_Speed_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_HP_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_HP_Snp", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_HP_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_HP_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// Invuln_Time_All resolves like the other _All keys. A culture-specific entry, when
        /// present, overrides the default text only for that culture and its child cultures.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Invuln_Time_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Invuln_Time_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// JukeBox_All mixes case inside a segment. The literal must keep that exact capitalization
        /// to match under the default case-sensitive lookup.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_JukeBox_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_JukeBox_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Mastery_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Mastery_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Medpack_Health_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Medpack_Health_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// MultiClassPuzzle_All and DogPuzzle_All both contain Puzzle, but each is a distinct full
        /// key with no shared lookup.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_MultiClassPuzzle_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_MultiClassPuzzle_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 01 and 02 in the MusicKit keys are only characters in the key string. No index or
        /// loop derives these keys.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_MusicKit01_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_MusicKit01_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_MusicKit02_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_MusicKit02_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_NewGame_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_NewGame_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Passive_ keys come in four group suffixes and have no _All variant among these
        /// properties, so no shared text exists for them to fall back to.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Passive_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Passive_Eng", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Passive_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Passive_Fight", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Passive_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Passive_Snp", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Passive_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Passive_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Prestige_ keys follow the same four-suffix pattern as Passive_. Reading one does not
        /// load or validate the others.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Prestige_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Prestige_Eng", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Prestige_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Prestige_Fight", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Prestige_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Prestige_Snp", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Prestige_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Prestige_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// Prometheus_All is resolved on demand like every other key here. It costs nothing until
        /// it is first read.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Prometheus_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Prometheus_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// Revive_Speed_All is read through the same resourceCulture as every other property. Reads
        /// of different keys at the same moment therefore always use the same culture.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Revive_Speed_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Revive_Speed_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Shop_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Shop_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Snp_ keys span sub-groups such as Emp, Grap, Mine and Rifle. Each key is resolved
        /// independently by its full string.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Emp_CD {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Emp_CD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Emp_Speed {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Emp_Speed", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Grap_Speed {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Grap_Speed", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Grap_Stun {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Grap_Stun", resourceCulture);
            }
        }
        
        /// <summary>
        /// Mine_Grapnel contains the word Grapnel, but it is unrelated to the Grap_ keys above. The
        /// lookup matches the entire key, never a fragment of it.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Mine_Grapnel {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Mine_Grapnel", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Mine_Slow {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Mine_Slow", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Rifle_Focus {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Rifle_Focus", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Rifle_Skeet {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Rifle_Skeet", resourceCulture);
            }
        }
        
        /// <summary>
        /// Snp_Skill_A completes the same A/B/X/Y set seen under Eng and Fight. Missing resource
        /// entries show up as null one property at a time.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Skill_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Skill_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Skill_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_Skill_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Snp_UpgradeUnlock_ keys parallel the Skill_ set for Snp. Adding a new suffix
        /// requires both a resource entry and a new property here.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Snp_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// Song1_All and Song2_All share a prefix and differ only by a digit. A typo that swaps the
        /// digits would silently return the other song's text.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Song1_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Song1_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Song2_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Song2_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// STR_All is upper-case in its first segment. As with ENG_, a case change here would look
        /// up a different key.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_STR_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_STR_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Tank_ keys cover sub-groups such as Block, Dash, Shield and Shout. Each getter
        /// returns only its own entry's text.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Block_Glance {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Block_Glance", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Block_Reflect {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Block_Reflect", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Dash_Charge {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Dash_Charge", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Dash_Duration {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Dash_Duration", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Shield_HPStrength {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Shield_HPStrength", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Shield_Survivor {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Shield_Survivor", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Shout_Regen {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Shout_Regen", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Shout_Scale {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Shout_Scale", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tank_Skill_A uses the same four-suffix shape as the other groups. The four getters share
        /// nothing but the ResourceManager and the culture.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Skill_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Skill_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Skill_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_Skill_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Tank_UpgradeUnlock_ keys close the same pattern for Tank. Behaviour on missing
        /// entries matches the other groups: the getter returns null.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_Tank_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// TEC_All sits beside TEC_Eng, TEC_Fight, TEC_Snp and TEC_Tank. As with the HP_ keys,
        /// nothing here falls back from a per-group key to the _All text.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_TEC_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_TEC_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_TEC_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_TEC_Eng", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_TEC_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_TEC_Fight", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_TEC_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_TEC_Snp", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_TEC_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_TEC_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W01 keys come in PromClue and PromNote series, numbered 01 to 04. Every index is a
        /// separate literal, so the series cannot be looped over by number through this class.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromClue_04", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W01_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W01_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W02 keys repeat the W01 shape exactly. A shared index number does not tie W01 and
        /// W02 entries together in any way.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromClue_04", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W02_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W02_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// W03 has PromClue_01 to PromClue_04, but only PromNote_01 among these properties. Any
        /// further W03 note needs its own property before it can be read this way.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_W03_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W03_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W03_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W03_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W03_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W03_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLDESCRIPTION_W03_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W03_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every other getter here, this one returns null when neither the culture chain nor
        /// the default resources holds the key, and throws only when no resource set can be loaded
        /// at all.
        /// </summary>
        internal static string LOC_ID_SKILLDESCRIPTION_W03_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLDESCRIPTION_W03_PromNote_01", resourceCulture);
            }
        }
    }
}
