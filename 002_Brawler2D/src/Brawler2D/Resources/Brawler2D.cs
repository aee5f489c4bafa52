/*
 * Exposes named localized text entries as read-only static string properties, one per entry. Each
 * getter passes a key to ResourceManager.GetString together with the shared resourceCulture value,
 * and returns the result unchanged. No getter stores its result, so every read performs a fresh
 * lookup, and the returned text follows whatever resourceCulture holds at that moment. The
 * properties never read or call one another, so they can be used in any order. They fall into
 * three key families: skill titles, song names and squad names. Within the file they are sorted
 * alphabetically by key, ignoring case.
 */
namespace Brawler2D.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class LocStrings {

        /// <summary>
        /// The lookup uses the string literal, not the property name. Renaming the property
        /// therefore leaves the lookup unchanged, while editing the literal breaks the link to the
        /// stored entry. This Passive group has four properties, one for each of the suffixes Eng,
        /// Fight, Snp and Tank. The same four suffixes recur in the Prestige and TEC groups further
        /// down.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Passive_Eng {
            get {
                // resourceCulture is read on every access rather than captured once. If it is
                // changed between two reads, the second read looks the key up under the new
                // culture. If GetString finds no entry, its result passes straight through; the
                // standard ResourceManager returns null in that case, so callers should not assume
                // a non-null string.
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Passive_Eng", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as the Eng entry above: the key literal equals the property name, and the
        /// only varying part is the Fight suffix.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Passive_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Passive_Fight", resourceCulture);
            }
        }
        
        /// <summary>
        /// Snp variant of the Passive title. It uses the same fixed key prefix and performs the
        /// same per-read lookup through the shared culture value.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Passive_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Passive_Snp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tank variant, closing the four-entry Passive group. The suffix order Eng, Fight, Snp,
        /// Tank is plain alphabetical order and is repeated in the Prestige and TEC groups.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Passive_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Passive_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Prestige group mirrors the Passive group with the same four suffixes. Adding a fifth
        /// suffix in one group creates no matching entry in the others, because each property is
        /// written out on its own.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Prestige_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Prestige_Eng", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fight variant of the Prestige group. Its body is identical to the others apart from the
        /// key literal, which must match the stored entry exactly.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Prestige_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Prestige_Fight", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Prestige_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Prestige_Snp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last member of the Prestige group. In alphabetical order it is followed by Prometheus,
        /// which sorts after Prestige because the letter e comes before o.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Prestige_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Prestige_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// Prometheus_All, Revive_Speed_All and Shop_All carry an _All suffix instead of one of the
        /// four group suffixes. Each is a single key with no per-suffix siblings here.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Prometheus_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Prometheus_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key contains two underscores after the title prefix. It is still just one literal,
        /// passed whole to GetString; the code never splits or parses it.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Revive_Speed_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Revive_Speed_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// Shop_All sorts before the Snp entries because h comes before n. This keeps the single
        /// _All entries grouped ahead of the Snp block.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Shop_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Shop_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Snp block opens with pairs that share a middle segment: Emp, Grap, Mine and Rifle
        /// each have exactly two variants. These are followed by the four lettered Skill entries
        /// and the four lettered UpgradeUnlock entries.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Emp_CD {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Emp_CD", resourceCulture);
            }
        }
        
        /// <summary>
        /// Second Emp variant. Speed sorts after CD because the comparison ignores case and c comes
        /// before s.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Emp_Speed {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Emp_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Grap pair comes next. Its two variants, Speed and Stun, sort in the order p then t
        /// at their third letter.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Grap_Speed {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Grap_Speed", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Snp_Grap_Stun {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Grap_Stun", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Mine pair comes next, with Grapnel before Slow. Each property looks up only its own
        /// key, and no entry falls back to another.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Mine_Grapnel {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Mine_Grapnel", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Snp_Mine_Slow {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Mine_Slow", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Rifle pair ends the paired Snp entries, with Focus before Skeet.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Rifle_Focus {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Rifle_Focus", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Snp_Rifle_Skeet {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Rifle_Skeet", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four lettered Skill entries use A, B, X and Y. The same four letters are used for
        /// Snp UpgradeUnlock below and for both lettered Tank groups, so each of those groups has
        /// exactly four properties.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Skill_A", resourceCulture);
            }
        }
        
        /// <summary>
        /// B variant of the Snp Skill set. It is independent of the other three, so a missing or
        /// renamed entry affects only this property.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Skill_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Snp_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Skill_X", resourceCulture);
            }
        }
        
        /// <summary>
        /// Y closes the Snp Skill set. The UpgradeUnlock keys follow because Skill sorts before
        /// UpgradeUnlock (s before u).
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_Skill_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// The UpgradeUnlock set repeats the A, B, X, Y letters used by the Skill set, and each
        /// letter maps to its own key.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last Snp entry. Song1_All follows it because Snp sorts before Song (n before o).
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Snp_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// Song1_All and Song2_All come before STR_All even though STR is in capitals. This only
        /// holds under case-insensitive ordering, where o sorts before t. A case-sensitive order
        /// would put STR first.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Song1_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Song1_All", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Song2_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Song2_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// STR_All is a single _All entry like Prometheus_All and Shop_All, with no per-suffix
        /// variants. TEC_All, however, sits beside four suffixed siblings further down.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_STR_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_STR_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Tank block follows the Snp layout: two-variant pairs for Block, Dash, Shield and
        /// Shout, then the lettered Skill and UpgradeUnlock sets. Shout sorts before Skill because
        /// h comes before k.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Tank_Block_Glance {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Block_Glance", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_Block_Reflect {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Block_Reflect", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Dash pair has Charge then Duration. Both use the same lookup and return unchanged
        /// whatever GetString yields for the current culture.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Tank_Dash_Charge {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Dash_Charge", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_Dash_Duration {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Dash_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Shield pair has HPStrength then Survivor. The capital letters in HPStrength have no
        /// effect on placement, since ordering ignores case.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Tank_Shield_HPStrength {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Shield_HPStrength", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_Shield_Survivor {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Shield_Survivor", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Shout pair has Regen then Scale, and closes the two-variant Tank entries.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Tank_Shout_Regen {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Shout_Regen", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_Shout_Scale {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Shout_Scale", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lettered Tank Skill set mirrors the Snp Skill set letter for letter. Each getter
        /// differs only in its key literal.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Tank_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Skill_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Skill_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Skill_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_Skill_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Tank UpgradeUnlock set repeats A, B, X and Y, matching the Snp UpgradeUnlock keys
        /// one for one.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_Tank_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TEC group has one _All entry followed by the four suffixes Eng, Fight, Snp and Tank.
        /// All sits first because a sorts before e.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_TEC_All {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_TEC_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// Eng variant of the TEC group. It follows the same suffix order as the Passive and
        /// Prestige groups.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_TEC_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_TEC_Eng", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_TEC_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_TEC_Fight", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_TEC_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_TEC_Snp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tank variant, ending the TEC group. The numbered W entries follow, because the W prefix
        /// sorts after TEC.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_TEC_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_TEC_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each W-numbered block holds four PromClue entries numbered 01 to 04, followed by four
        /// PromNote entries with the same numbers. The blocks exist for W01 to W05 and W99, giving
        /// 48 properties in this part of the class.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W01_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromClue_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two-digit numbers keep alphabetical order equal to numeric order. An entry numbered
        /// 10 would still sort after 04, while a one-digit 2 would sort after 10.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W01_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W01_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W01_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// PromNote entries follow the PromClue entries because C sorts before N. The numbering
        /// restarts at 01 for each kind.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W01_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W01_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W01_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W01_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W01_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W02 block repeats the W01 layout exactly: four clue keys, then four note keys.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W02_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W02_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W02_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W02_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W02 notes reuse the numbers 01 to 04. The keys stay distinct only through the W02
        /// prefix inside the literal.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W02_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W02_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W02_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W02_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W02_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W03 block keeps the same eight-entry layout as the blocks before it.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W03_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W03_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W03_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W03_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// W03 notes: same numbering, same lookup, and no shared state beyond the culture value.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W03_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W03_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W03_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W03_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W03_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W04 block uses the same eight-entry layout.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W04_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W04_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W04_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W04_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// W04 notes repeat the 01 to 04 pattern used in every other W block.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W04_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W04_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W04_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W04_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W04_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W05 block is the last consecutive world number before the jump to W99.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W05_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W05_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W05_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W05_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// W05 notes, again four entries numbered 01 to 04.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W05_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W05_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W05_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W05_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W05_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W99 block sorts after W05 because 9 comes after 0 in the tens digit. It has the same
        /// clue and note layout as the lower numbers.
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W99_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromClue_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W99_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromClue_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W99_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromClue_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W99_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The W99 notes end the skill-title entries. The SONGS family follows, because SKILLTITLE
        /// sorts before SONGS (k before o).
        /// </summary>
        internal static string LOC_ID_SKILLTITLE_W99_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromNote_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W99_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromNote_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W99_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromNote_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SKILLTITLE_W99_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SKILLTITLE_W99_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        /// The song-name family begins here. It mixes single descriptive keys with numbered and
        /// world-indexed keys, and all of them are resolved through the same GetString call and
        /// culture value.
        /// </summary>
        internal static string LOC_ID_SONGS_ACT_CUTSCENE {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_ACT_CUTSCENE", resourceCulture);
            }
        }
        
        /// <summary>
        /// BASE_CAMP runs from 1 to 6 with one-digit numbers. This keeps alphabetical and numeric
        /// order the same only while the count stays below 10.
        /// </summary>
        internal static string LOC_ID_SONGS_BASE_CAMP_1 {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_BASE_CAMP_1", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_BASE_CAMP_2 {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_BASE_CAMP_2", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_BASE_CAMP_3 {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_BASE_CAMP_3", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_BASE_CAMP_4 {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_BASE_CAMP_4", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_BASE_CAMP_5 {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_BASE_CAMP_5", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_BASE_CAMP_6 {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_BASE_CAMP_6", resourceCulture);
            }
        }
        
        /// <summary>
        /// CAMP_OLD sorts after every BASE_CAMP key because B comes before C. It is a separate key,
        /// unrelated to the numbered base camp entries.
        /// </summary>
        internal static string LOC_ID_SONGS_CAMP_OLD {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_CAMP_OLD", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_CHAR_SELECT {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_CHAR_SELECT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_CREDITS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_CREDITS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three FLEX entries sort as CHALLENGE, SUBBOSS, WEIRDSTRINGS, comparing their first
        /// differing letters c, s and w.
        /// </summary>
        internal static string LOC_ID_SONGS_FLEX_CHALLENGE {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_FLEX_CHALLENGE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_FLEX_SUBBOSS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_FLEX_SUBBOSS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_FLEX_WEIRDSTRINGS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_FLEX_WEIRDSTRINGS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_INTRO_CUTSCENE {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_INTRO_CUTSCENE", resourceCulture);
            }
        }
        
        /// <summary>
        /// NIGHT_A has a lettered suffix but no other lettered siblings here.
        /// </summary>
        internal static string LOC_ID_SONGS_NIGHT_A {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_NIGHT_A", resourceCulture);
            }
        }
        
        /// <summary>
        /// NONE is looked up like every other key. The code gives it no special handling and
        /// returns whatever text is stored under it.
        /// </summary>
        internal static string LOC_ID_SONGS_NONE {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_NONE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_PARADE {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_PARADE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_RADIO_SECRET {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_RADIO_SECRET", resourceCulture);
            }
        }
        
        /// <summary>
        /// SONG_HEADER sits between RADIO_SECRET and TITLE in alphabetical order. Nothing in the
        /// code treats it differently from the other song keys.
        /// </summary>
        internal static string LOC_ID_SONGS_SONG_HEADER {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_SONG_HEADER", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_TITLE {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The WORLD entries combine a world number with BOSS, LEVEL or MAP, but not every world
        /// has all three. World 4 has lettered LEVEL keys instead of a plain one, and world 6 has
        /// only BOSS.
        /// </summary>
        internal static string LOC_ID_SONGS_WORLD_1_BOSS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_1_BOSS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_1_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_1_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_1_MAP {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_1_MAP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_2_BOSS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_2_BOSS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_2_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_2_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_2_MAP {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_2_MAP", resourceCulture);
            }
        }
        
        /// <summary>
        /// 2A_LEVEL sorts after 2_MAP because the underscore sorts before any letter when case is
        /// ignored. The same rule places the world 4 lettered levels after 4_MAP.
        /// </summary>
        internal static string LOC_ID_SONGS_WORLD_2A_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_2A_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_3_BOSS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_3_BOSS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_3_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_3_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_3_MAP {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_3_MAP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_4_BOSS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_4_BOSS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_4_MAP {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_4_MAP", resourceCulture);
            }
        }
        
        /// <summary>
        /// World 4 has three lettered level keys: 4A, 4A2 and 4B. 4A2 sorts between 4A and 4B
        /// because the underscore after 4A sorts before the digit 2, and 2 sorts before B.
        /// </summary>
        internal static string LOC_ID_SONGS_WORLD_4A_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_4A_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_4A2_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_4A2_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_4B_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_4B_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_5_BOSS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_5_BOSS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_5_LEVEL {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_5_LEVEL", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_5_MAP {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_5_MAP", resourceCulture);
            }
        }
        
        /// <summary>
        /// World 6 has only a BOSS entry. A caller that builds keys for 6_LEVEL or 6_MAP would find
        /// no matching property here.
        /// </summary>
        internal static string LOC_ID_SONGS_WORLD_6_BOSS {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_6_BOSS", resourceCulture);
            }
        }
        
        /// <summary>
        /// NEXUS_MAP and NEXUS_MAP_2 are separate keys. The _2 entry sorts after the shorter key
        /// because a string that is a prefix of another sorts first.
        /// </summary>
        internal static string LOC_ID_SONGS_WORLD_NEXUS_MAP {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_NEXUS_MAP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SONGS_WORLD_NEXUS_MAP_2 {
            get {
                return ResourceManager.GetString("LOC_ID_SONGS_WORLD_NEXUS_MAP_2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The squad-name family begins. W01 has five numbered entries followed by Key, Special and
        /// SubBoss entries, each numbered 01. The numbered entries sort first because digits come
        /// before letters.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W01_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W01_02 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_02", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W01_03 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_03", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W01_04 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_04", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W01_05 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_05", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key_01, Special_01 and SubBoss_01 each carry their own 01 numbering, independent of the
        /// five plain numbered squad entries above.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W01_Key_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_Key_01", resourceCulture);
            }
        }
        
        internal static string LOC_ID_SQUAD_NAME_W01_Special_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_Special_01", resourceCulture);
            }
        }
        
        /// <summary>
        /// SubBoss_01 sorts after Special_01 because p comes before u. This is the final property,
        /// and it follows the same per-read lookup as every entry above.
        /// </summary>
        internal static string LOC_ID_SQUAD_NAME_W01_SubBoss_01 {
            get {
                return ResourceManager.GetString("LOC_ID_SQUAD_NAME_W01_SubBoss_01", resourceCulture);
            }
        }
    }
}
