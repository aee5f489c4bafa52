/*
 * Serves localized text for cutscene dialogue lines, one demo entry, one end-sequence entry and
 * equipment description and details texts, each as a static read-only property of the partial
 * LocStrings class. Every getter passes its own key literal and the shared resourceCulture value
 * to ResourceManager.GetString and returns the result as is, with no caching, fallback or
 * formatting in between. Each read runs a new lookup, so the value of resourceCulture at the
 * moment of the read decides which translation comes back. The properties share no state except
 * ResourceManager and resourceCulture and never call one another, so they can be read in any
 * order.
 */
namespace Brawler2D.Resources {
    internal partial class LocStrings {

        /// <summary>
        /// Each property name here matches its key literal character for character. The compiler
        /// never compares the two, so renaming the property with a refactoring tool leaves the old
        /// literal in place, and editing only the literal makes the property ask for a different
        /// key while still compiling.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_GATELOCK_8 {
            get {
                // The culture argument is read at call time, not captured once. A caller that
                // reads this property, changes resourceCulture, and reads it again can get two
                // different strings for the same key.
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_GATELOCK_8", resourceCulture);
            }
        }

        /// <summary>
        /// GATELOCK_8 and GATELOCK_9 are separate keys. The number is only part of the key text,
        /// and nothing in these getters computes or loops over it, so code that wants the lines in
        /// sequence has to name each property in turn.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_GATELOCK_9 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_GATELOCK_9", resourceCulture);
            }
        }

        /// <summary>
        /// The members are ordered by plain string comparison of their names. That is why LOSS_10
        /// and LOSS_11 come right after LOSS_1 and before LOSS_2. The order in which dialogue
        /// appears is set by whoever reads these properties, not by where a property sits in this
        /// class.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_1", resourceCulture);
            }
        }

        /// <summary>
        /// Where a property sits has no runtime effect, because each one is bound by name at
        /// compile time. A new LOSS_12 entry would work anywhere in the class, though keeping the
        /// string order keeps neighbouring keys easy to find.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_10 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_10", resourceCulture);
            }
        }

        /// <summary>
        /// Adding a second property named LOC_ID_CUTSCENE_TURTLE_LOSS_11 in any part of this
        /// partial class is a compile-time duplicate-member error. This prevents two getters with
        /// one name but different literals from existing side by side.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_11 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_11", resourceCulture);
            }
        }

        /// <summary>
        /// The result is whatever the lookup returns for this exact key in the current
        /// resourceCulture. Two reads with the culture unchanged make the same GetString call with
        /// the same arguments both times.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_2", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_3", resourceCulture);
            }
        }

        /// <summary>
        /// The text is returned unformatted. If a stored translation contains format placeholders,
        /// the caller must fill them, because this getter hands the raw string straight through.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_4", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_5", resourceCulture);
            }
        }

        /// <summary>
        /// Each read calls GetString again. A loop or per-frame draw that reads this property
        /// repeatedly repeats the lookup each time. Copying the result into a local avoids that,
        /// but the local then keeps the old text if resourceCulture later changes.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_6 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_6", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_7 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_7", resourceCulture);
            }
        }

        /// <summary>
        /// The property has only a getter, so assigning to LocStrings.LOC_ID_CUTSCENE_TURTLE_LOSS_8
        /// fails to compile. Text can change only through the resource data and the culture passed
        /// to the lookup.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_8 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_8", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_TURTLE_LOSS_9 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TURTLE_LOSS_9", resourceCulture);
            }
        }

        /// <summary>
        /// The NGPLUS group follows the same rule of one key per property. A fourth line needs both
        /// a resource entry named LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_4 and a matching property,
        /// because no getter builds a key from a number.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_1", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_2", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TUTORIAL_NGPLUS_3", resourceCulture);
            }
        }

        /// <summary>
        /// As a static member, this is read as LocStrings.LOC_ID_CUTSCENE_TUTORIAL_STONE_1 with no
        /// instance. The internal modifier limits callers to the same assembly.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_TUTORIAL_STONE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TUTORIAL_STONE_1", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_TUTORIAL_STONE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_TUTORIAL_STONE_2", resourceCulture);
            }
        }

        /// <summary>
        /// The W02 segment is part of the literal like any other text. The getter does not split
        /// the key into parts, so changing the segment in one property affects only that lookup.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_W02_TREASURE_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_1", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_W02_TREASURE_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_2", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_W02_TREASURE_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_3", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_W02_TREASURE_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_4", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_W02_TREASURE_5 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_5", resourceCulture);
            }
        }

        /// <summary>
        /// BEAT_1 differs from TREASURE_1 only by an extra segment, yet the two are looked up as
        /// unrelated names. GetString matches the whole name, so a shared prefix groups nothing at
        /// lookup time.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_W02_TREASURE_BEAT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_BEAT_1", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_W02_TREASURE_BEAT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_BEAT_2", resourceCulture);
            }
        }

        /// <summary>
        /// END_1 and END2_1 below are two distinct keys. The first has an underscore after END and
        /// the second does not, and each literal is passed to the lookup exactly as spelled.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_W02_TREASURE_END_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_END_1", resourceCulture);
            }
        }

        /// <summary>
        /// The literal spells END2 with no separator before the digit. Adding an underscore there
        /// would send the lookup a different name, while the property still compiles unchanged.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_W02_TREASURE_END2_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_W02_TREASURE_END2_1", resourceCulture);
            }
        }

        /// <summary>
        /// The WAKING_ROBOT lines are four independent properties. Reading WAKING_ROBOT_3 does not
        /// need WAKING_ROBOT_1 or 2 to have been read first, because none of these getters keeps
        /// any state between calls.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_1", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_2", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_3", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_4", resourceCulture);
            }
        }

        /// <summary>
        /// The END_1 to END_4 keys continue the WAKING_ROBOT prefix but form their own numbered
        /// run. For example, WAKING_ROBOT_1 and WAKING_ROBOT_END_1 end in the same digit and are
        /// still different names to the lookup.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_END_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_END_1", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_END_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_END_2", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_END_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_END_3", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WAKING_ROBOT_END_4 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WAKING_ROBOT_END_4", resourceCulture);
            }
        }

        /// <summary>
        /// Like every getter in this class, this one returns the GetString result as it is. Any
        /// handling of a missing or empty entry belongs to ResourceManager and the caller.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_WALL_FIGHT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WALL_FIGHT_1", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WALL_FIGHT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WALL_FIGHT_2", resourceCulture);
            }
        }

        /// <summary>
        /// WALL_FIGHT_21 sorts between WALL_FIGHT_2 and WALL_FIGHT_3 under string ordering. Its
        /// suffix reaches the lookup as the text 21, not as a position in a series, so nothing here
        /// treats it as the twenty-first line.
        /// </summary>
        internal static string LOC_ID_CUTSCENE_WALL_FIGHT_21 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WALL_FIGHT_21", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WALL_FIGHT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WALL_FIGHT_3", resourceCulture);
            }
        }

        internal static string LOC_ID_CUTSCENE_WALL_FIGHT_WIN_1 {
            get {
                return ResourceManager.GetString("LOC_ID_CUTSCENE_WALL_FIGHT_WIN_1", resourceCulture);
            }
        }

        /// <summary>
        /// Both numeric segments in this key are plain text inside the literal. The getter neither
        /// splits nor parses them.
        /// </summary>
        internal static string LOC_ID_DEMO_IGF_1_1 {
            get {
                return ResourceManager.GetString("LOC_ID_DEMO_IGF_1_1", resourceCulture);
            }
        }

        /// <summary>
        /// The name ends in two underscores, and the literal repeats both. Trimming either one from
        /// the string makes the lookup ask for another key while the property name stays the same.
        /// </summary>
        internal static string LOC_ID_END_SEQUENCE__ {
            get {
                return ResourceManager.GetString("LOC_ID_END_SEQUENCE__", resourceCulture);
            }
        }

        /// <summary>
        /// The equipment keys are built as LOC_ID_EQUIPMENT_DESCRIPTION_, then a group segment such
        /// as ENG, then an item name such as AirDrone. The literal mixes an upper-case prefix with
        /// a mixed-case item name, and the getter passes that spelling unchanged.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_AirDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_AirDrone", resourceCulture);
            }
        }

        /// <summary>
        /// BasicAttack appears under the ENG, FTR and TNK groups. Each group has its own key and
        /// property, so the three can hold different text, and editing one translation leaves the
        /// other two as they are.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicDrone", resourceCulture);
            }
        }

        /// <summary>
        /// The ENG items come in families that share a final word: Roll, BigShot, Drone and Attack.
        /// That shared ending exists only in the names; each family member is still looked up by
        /// its full literal.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicRoll", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_FastBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_FastBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_MultiAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_MultiAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_MultiDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_MultiDrone", resourceCulture);
            }
        }

        /// <summary>
        /// ReloadBigShot and ReloadRoll sit next to each other only because of string order. They
        /// belong to different item families by final word, and nothing in the lookup links them.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_ReloadBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_ReloadBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_ReloadRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_ReloadRoll", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SemiAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SemiAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SlowRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SlowRoll", resourceCulture);
            }
        }

        /// <summary>
        /// SpeedRoll sorts after SlowRoll because comparing the names character by character puts l
        /// before p. The rule for placing a new entry is the same plain string ordering used across
        /// this class.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SpeedRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SpeedRoll", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SplashBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SplashBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_StrongAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_StrongAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_ENG_StunDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_ENG_StunDrone", resourceCulture);
            }
        }

        /// <summary>
        /// The FTR description group starts here. It goes through the same ResourceManager and
        /// resourceCulture as the ENG group, so one culture setting changes the language of every
        /// group at once.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_AirLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_AirLeap", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicCounter", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicLeap", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicSpin", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_ChargeSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_ChargeSpin", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_FastSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_FastSpin", resourceCulture);
            }
        }

        /// <summary>
        /// FlameAttack and HeavyAttack are separate entries. The getter adds no stat values or item
        /// data to the returned text; whatever the stored translation says is what the caller
        /// receives.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_FlameAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_FlameAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_HeavyAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_HeavyAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_LargerCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_LargerCounter", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_MiniLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_MiniLeap", resourceCulture);
            }
        }

        /// <summary>
        /// PullLeap and PullSpin differ only in the final word, and each resolves independently. A
        /// typo in one literal affects only that property and cannot be caught by comparing it with
        /// its neighbour at compile time.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_PullLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_PullLeap", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_PullSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_PullSpin", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_RangeCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_RangeCounter", resourceCulture);
            }
        }

        /// <summary>
        /// RiskCounter closes the run of Counter keys in this group, after BasicCounter,
        /// LargerCounter and RangeCounter. String ordering places it after RangeCounter because k
        /// comes after n.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_RiskCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_RiskCounter", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_FTR_VampAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_FTR_VampAttack", resourceCulture);
            }
        }

        /// <summary>
        /// The SNP description group begins here and follows the same pattern. The item names fall
        /// into families with the final words Bomb, Empower, Hook and Shot.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicBomb", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicEmpower", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicHook", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BigBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BigBomb", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BombEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BombEmpower", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_FastShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_FastShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_GroundHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_GroundHook", resourceCulture);
            }
        }

        /// <summary>
        /// KillEmpower and KillHook share a leading word but end in different families. Because the
        /// literal is always matched whole, the shared word Kill means nothing to the lookup.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_KillEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_KillEmpower", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_KillHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_KillHook", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PassHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PassHook", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PierceShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PierceShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PowerShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PowerShot", resourceCulture);
            }
        }

        /// <summary>
        /// ReviveBomb and RiskBomb are adjacent only by string order. Each getter still makes its
        /// own GetString call with the current resourceCulture.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_ReviveBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_ReviveBomb", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_RiskBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_RiskBomb", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_SNP_TripleEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_SNP_TripleEmpower", resourceCulture);
            }
        }

        /// <summary>
        /// The TNK group starts here. TNK_BasicAttack has the same item name as ENG_BasicAttack and
        /// FTR_BasicAttack, but because the full literal differs, it returns its own text.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicDash", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicShield", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicShout", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BigDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BigDash", resourceCulture);
            }
        }

        /// <summary>
        /// FreezeShout, InvulnShout and LargeShout follow BasicShout in the Shout family. Their
        /// names are used exactly as written, and each maps to one key with no shared fallback
        /// between them.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_FreezeShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_FreezeShout", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_InvulnShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_InvulnShout", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_LargeShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_LargeShout", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_SpikeShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_SpikeShield", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_SpinAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_SpinAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TeleDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TeleDash", resourceCulture);
            }
        }

        /// <summary>
        /// TitanShield and TowerShield sort by their second letters, i before o. Together with
        /// BasicShield and SpikeShield they make up the Shield family.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TitanShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TitanShield", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TowerShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TowerShield", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_UnstopAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_UnstopAttack", resourceCulture);
            }
        }

        /// <summary>
        /// UnstopDash and UnstopAttack share a leading word but belong to the Dash and Attack
        /// families. Each is a separate lookup, so translating one does not fill in the other.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_UnstopDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_UnstopDash", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DESCRIPTION_TNK_WindAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DESCRIPTION_TNK_WindAttack", resourceCulture);
            }
        }

        /// <summary>
        /// Each DETAILS property here has a DESCRIPTION property with the same group and item, for
        /// example DETAILS_ENG_AirDrone and DESCRIPTION_ENG_AirDrone. They are still two lookups
        /// that can return different strings, so a caller that shows both must read both.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_AirDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_AirDrone", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_BasicAttack", resourceCulture);
            }
        }

        /// <summary>
        /// DETAILS_ENG_BasicBigShot and DESCRIPTION_ENG_BasicBigShot differ only in the DETAILS and
        /// DESCRIPTION segment. Copying a getter from one set to the other requires changing that
        /// segment in the literal too, or both properties will return the same text.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_BasicBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_BasicBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_BasicDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_BasicDrone", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_BasicRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_BasicRoll", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_FastBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_FastBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_MultiAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_MultiAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_MultiDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_MultiDrone", resourceCulture);
            }
        }

        /// <summary>
        /// The DETAILS entries use the same string ordering as the DESCRIPTION entries, so pairs
        /// such as ReloadBigShot appear in matching order in both runs. This helps check that a new
        /// item has been added to both sets.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_ReloadBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_ReloadBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_ReloadRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_ReloadRoll", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_SemiAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_SemiAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_SlowRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_SlowRoll", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_SpeedRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_SpeedRoll", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_SplashBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_SplashBigShot", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_StrongAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_StrongAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_ENG_StunDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_ENG_StunDrone", resourceCulture);
            }
        }

        /// <summary>
        /// FTR_AirLeap opens the FTR DETAILS run, which follows the same order as FTR DESCRIPTION.
        /// Its lookup uses the same ResourceManager and resourceCulture as every other property.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_AirLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_AirLeap", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_BasicAttack", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_BasicCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_BasicCounter", resourceCulture);
            }
        }

        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_BasicLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_BasicLeap", resourceCulture);
            }
        }

        /// <summary>
        /// BasicSpin has both DETAILS and DESCRIPTION entries under FTR. As with every member of
        /// this class, reading it returns the GetString result for its exact literal and the
        /// current resourceCulture, with nothing added or changed.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_BasicSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_BasicSpin", resourceCulture);
            }
        }
    }
}
