/*
 * Builds and queries a static, in-memory table of equipment definitions. Initialize must run
 * first. It assigns a fresh list to the shared EquipmentData field, then appends one placeholder
 * row followed by 64 class rows: sixteen each for Sniper, Fighter, Tank and Engineer, four per
 * button slot. The order of the Add calls fixes each row's list index. The TotalEntries overloads
 * scan that list to count all real rows, or the rows matching a class, a slot or both. If they are
 * called before Initialize, they reach a null list and throw.
 */
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Brawler2D
{
    /// <summary>
    /// All members are static, so the table and its constants are shared process-wide rather than
    /// held per instance.
    /// </summary>
    public class EquipmentEV
    {
        public const int EQUIPMENT_STARTING_LEVEL_REDUCTION = 4;
        public const int EQUIPMENT_BASE_COST = 125;
        public const float EQUIPMENT_TOTAL_PURCHASED_COST_MOD = 125f;
        public const float EQUIPMENT_TOTAL_CLASS_PURCHASED_COST_MOD = 0f;
        public const int EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK = 3;

        /// <summary>
        /// Five ascending fractions that end at 1.0, so the last level is the full amount. The gaps
        /// between levels widen: 0.125, 0.21, 0.275, then 0.35.
        /// </summary>
        public static float[] MASTERY_PERCENT_LEVELS = { .04f, .165f, .375f, .65f, 1.0f };

        /// <summary>
        /// The four per-button amounts hold the same value, 0.0175, but each is its own constant,
        /// so changing one button's rate leaves the other three unchanged.
        /// </summary>
        public const float MASTERY_EQUIPMENT_A_AMT = .0175f;
        public const float MASTERY_EQUIPMENT_B_AMT = .0175f;
        public const float MASTERY_EQUIPMENT_X_AMT = .0175f;
        public const float MASTERY_EQUIPMENT_Y_AMT = .0175f;

        /// <summary>
        /// Shared list that every TotalEntries overload reads. It is null until Initialize runs.
        /// Order matters because index 0 is the placeholder and the real rows follow class by
        /// class.
        /// </summary>
        public static List<EquipmentData> EquipmentData;

        // These are the array positions of the battle sprites to use for the equipment icon
        public static int[] EquipmentSpriteArray = { 31, 37, 62, 75, 87, 1};

        /// <summary>
        /// Rebuilds the whole table from literals. A second call discards the previous list and
        /// builds an identical new one, so rows are not duplicated. Any reference still held to the
        /// old list no longer matches EquipmentData.
        /// </summary>
        public static void Initialize()
        {
            EquipmentData = new List<EquipmentData>();

            // Placeholder at index 0 with ClassType.None and empty strings, so class rows start at
            // index 1. TotalEntries() subtracts one for it, and TotalEntries(EquipmentSlotType)
            // skips it by class. However, TotalEntries(ClassType.None) returns 1, and
            // TotalEntries(ClassType.None, EquipmentSlotType.ButtonA) also returns 1 because of
            // this row.
            EquipmentData.Add(new EquipmentData(ClassType.None, EquipmentSlotType.ButtonA, 
                "", 100, "", "", "", ""));

            /* SNIPER */
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonX,
                "Equipment_SniperAttack1_Sprite", 2550, "LOC_ID_EQUIPMENT_TITLE_SNP_BasicShot", 
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicShot", "LOC_ID_EQUIPMENT_DETAILS_SNP_BasicShot", "6,3.5, 2.5"));
            // Sniper rows fill indices 1 to 16, four per slot in the order X, Y, A, B, so this
            // PierceShot row is index 2. Each row passes the class, slot, sprite name, an integer,
            // three localization keys for title, description and details, and a comma-separated
            // list of numbers. The count and spacing of those numbers vary from row to row.
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonX,
                "Equipment_SniperAttack2_Sprite", 3315, "LOC_ID_EQUIPMENT_TITLE_SNP_PierceShot",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PierceShot", "LOC_ID_EQUIPMENT_DETAILS_SNP_PierceShot", "5 , 3.5, 2.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonX,
                "Equipment_SniperAttack3_Sprite", 2167, "LOC_ID_EQUIPMENT_TITLE_SNP_PowerShot",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PowerShot", "LOC_ID_EQUIPMENT_DETAILS_SNP_PowerShot", "10, 3.5, 1"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonX,
                "Equipment_SniperAttack4_Sprite", 3697, "LOC_ID_EQUIPMENT_TITLE_SNP_FastShot",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_FastShot", "LOC_ID_EQUIPMENT_DETAILS_SNP_FastShot", "4.5, 0.5, 5, 3"));

            // Index 5 starts the four Sniper Y-slot rows, and all four share the integer 714.
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonY,
                "Equipment_SniperMine1_Sprite", 714, "LOC_ID_EQUIPMENT_TITLE_SNP_BasicBomb",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicBomb", "LOC_ID_EQUIPMENT_DETAILS_SNP_BasicBomb", "3 , 4 , 3, 4"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonY,
                "Equipment_SniperMine2_Sprite", 714, "LOC_ID_EQUIPMENT_TITLE_SNP_BigBomb",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BigBomb", "LOC_ID_EQUIPMENT_DETAILS_SNP_BigBomb", "5 , 4 , 8, 2 "));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonY,
                "Equipment_SniperMine3_Sprite", 714, "LOC_ID_EQUIPMENT_TITLE_SNP_RiskBomb",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_RiskBomb", "LOC_ID_EQUIPMENT_DETAILS_SNP_RiskBomb", "7 , 4 , 6, 2"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonY,
                "Equipment_SniperMine4_Sprite", 714, "LOC_ID_EQUIPMENT_TITLE_SNP_ReviveBomb",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_ReviveBomb", "LOC_ID_EQUIPMENT_DETAILS_SNP_ReviveBomb", "4, 3.5 , 7, 3"));

            // Sniper A-slot rows, indices 9 to 12. The second row's number list starts and ends
            // with 0.
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonA,
                "Equipment_SniperGrapnel1_Sprite", 1402, "LOC_ID_EQUIPMENT_TITLE_SNP_BasicHook",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicHook", "LOC_ID_EQUIPMENT_DETAILS_SNP_BasicHook", "3, 5, 10"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonA,
                "Equipment_SniperGrapnel2_Sprite", 1402, "LOC_ID_EQUIPMENT_TITLE_SNP_PassHook",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_PassHook", "LOC_ID_EQUIPMENT_DETAILS_SNP_PassHook", "0, 4.5, 0"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonA,
                "Equipment_SniperGrapnel3_Sprite", 1402, "LOC_ID_EQUIPMENT_TITLE_SNP_GroundHook",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_GroundHook", "LOC_ID_EQUIPMENT_DETAILS_SNP_GroundHook", "3, 5, 1"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonA,
                "Equipment_SniperGrapnel4_Sprite", 2295, "LOC_ID_EQUIPMENT_TITLE_SNP_KillHook",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_KillHook", "LOC_ID_EQUIPMENT_DETAILS_SNP_KillHook", "10, 4.5, 10"));

            // Sniper B-slot rows, indices 13 to 16, close the Sniper block.
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonB,
                "Equipment_SniperEmpower1_Sprite", 510, "LOC_ID_EQUIPMENT_TITLE_SNP_BasicEmpower",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BasicEmpower", "LOC_ID_EQUIPMENT_DETAILS_SNP_BasicEmpower", "8, 1, 3"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonB,
                "Equipment_SniperEmpower2_Sprite", 765, "LOC_ID_EQUIPMENT_TITLE_SNP_BombEmpower",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_BombEmpower", "LOC_ID_EQUIPMENT_DETAILS_SNP_BombEmpower", "4.5, 1, 6"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonB,
                "Equipment_SniperEmpower3_Sprite", 382, "LOC_ID_EQUIPMENT_TITLE_SNP_TripleEmpower",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_TripleEmpower", "LOC_ID_EQUIPMENT_DETAILS_SNP_TripleEmpower", "2.5, 2, 6, 5"));
            EquipmentData.Add(new EquipmentData(ClassType.Sniper, EquipmentSlotType.ButtonB,
                "Equipment_SniperEmpower4_Sprite", 1275, "LOC_ID_EQUIPMENT_TITLE_SNP_KillEmpower",
                "LOC_ID_EQUIPMENT_DESCRIPTION_SNP_KillEmpower", "LOC_ID_EQUIPMENT_DETAILS_SNP_KillEmpower", "11, 3.5, 3.5"));

            /* FIGHTER */
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonX,
                "Equipment_FighterAttack1_Sprite", 7012, "LOC_ID_EQUIPMENT_TITLE_FTR_BasicAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicAttack", "LOC_ID_EQUIPMENT_DETAILS_FTR_BasicAttack", "5,4" ));
            // The Fighter block fills indices 17 to 32, starting with the X-slot row just above at
            // 17, so this VampAttack row is index 18.
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonX,
                "Equipment_FighterAttack2_Sprite", 5737, "LOC_ID_EQUIPMENT_TITLE_FTR_VampAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_VampAttack", "LOC_ID_EQUIPMENT_DETAILS_FTR_VampAttack", "5,4,2.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonX,
                "Equipment_FighterAttack3_Sprite", 3187, "LOC_ID_EQUIPMENT_TITLE_FTR_HeavyAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_HeavyAttack", "LOC_ID_EQUIPMENT_DETAILS_FTR_HeavyAttack", "8 ,4"));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonX,
                "Equipment_FighterAttack4_Sprite", 6375, "LOC_ID_EQUIPMENT_TITLE_FTR_FlameAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_FlameAttack", "LOC_ID_EQUIPMENT_DETAILS_FTR_FlameAttack", "5.5 , 4, 5"));

            // Unlike the other three classes, Fighter lists its A-slot rows (21 to 24) before its
            // Y-slot rows (25 to 28). Code that derives an index as a class offset plus a fixed
            // slot offset would therefore pick the wrong slot for Fighter. Counting with
            // TotalEntries(classType, slotType) does not depend on order.
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonA,
                "Equipment_FighterLeap1_Sprite", 714, "LOC_ID_EQUIPMENT_TITLE_FTR_BasicLeap",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicLeap", "LOC_ID_EQUIPMENT_DETAILS_FTR_BasicLeap", "2, 3.5, 3, 2" ));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonA,
                "Equipment_FighterLeap2_Sprite", 595, "LOC_ID_EQUIPMENT_TITLE_FTR_AirLeap",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_AirLeap", "LOC_ID_EQUIPMENT_DETAILS_FTR_AirLeap",  "3, 1.5, 4.5, 6"));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonA,
                "Equipment_FighterLeap3_Sprite", 595, "LOC_ID_EQUIPMENT_TITLE_FTR_PullLeap",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_PullLeap", "LOC_ID_EQUIPMENT_DETAILS_FTR_PullLeap", "2, 4.5, 4, 4" ));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonA,
                "Equipment_FighterLeap4_Sprite", 952, "LOC_ID_EQUIPMENT_TITLE_FTR_MiniLeap",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_MiniLeap", "LOC_ID_EQUIPMENT_DETAILS_FTR_MiniLeap", "0, 6.5, 0, 0"));

            // Fighter Y-slot rows, indices 25 to 28, follow the A-slot group.
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonY,
                "Equipment_FighterCounter1_Sprite", 637, "LOC_ID_EQUIPMENT_TITLE_FTR_BasicCounter",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicCounter", "LOC_ID_EQUIPMENT_DETAILS_FTR_BasicCounter", "2.5, 3, 3.5" ));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonY,
                "Equipment_FighterCounter2_Sprite", 510, "LOC_ID_EQUIPMENT_TITLE_FTR_LargerCounter",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_LargerCounter", "LOC_ID_EQUIPMENT_DETAILS_FTR_LargerCounter",  "2.5, 5, 3.5" ));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonY,
                "Equipment_FighterCounter3_Sprite", 637, "LOC_ID_EQUIPMENT_TITLE_FTR_RiskCounter",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_RiskCounter", "LOC_ID_EQUIPMENT_DETAILS_FTR_RiskCounter", "2.5, 3, 1.5, 1.5" ));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonY,
                "Equipment_FighterCounter4_Sprite", 765, "LOC_ID_EQUIPMENT_TITLE_FTR_RangeCounter",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_RangeCounter", "LOC_ID_EQUIPMENT_DETAILS_FTR_RangeCounter", "2.5, 3, 10" ));
            
            // Fighter B-slot rows, indices 29 to 32. Each carries five numbers, the longest lists
            // in the Fighter block.
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonB,
                "Equipment_FighterSpin1_Sprite", 2805, "LOC_ID_EQUIPMENT_TITLE_FTR_BasicSpin",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_BasicSpin", "LOC_ID_EQUIPMENT_DETAILS_FTR_BasicSpin", "4, 2, 1, 3, 3" ));
            // This number list holds a negative value, -1, so these lists are not limited to
            // non-negative numbers.
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonB,
                "Equipment_FighterSpin2_Sprite", 6375, "LOC_ID_EQUIPMENT_TITLE_FTR_FastSpin",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_FastSpin", "LOC_ID_EQUIPMENT_DETAILS_FTR_FastSpin", "3, -1, 1, 9, 6" ));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonB,
                "Equipment_FighterSpin3_Sprite", 7012, "LOC_ID_EQUIPMENT_TITLE_FTR_PullSpin",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_PullSpin", "LOC_ID_EQUIPMENT_DETAILS_FTR_PullSpin", "4, 2, 0.5, 4.5, 1.5" ));
            EquipmentData.Add(new EquipmentData(ClassType.Fighter, EquipmentSlotType.ButtonB,
                "Equipment_FighterSpin4_Sprite", 3825, "LOC_ID_EQUIPMENT_TITLE_FTR_ChargeSpin",
                "LOC_ID_EQUIPMENT_DESCRIPTION_FTR_ChargeSpin", "LOC_ID_EQUIPMENT_DETAILS_FTR_ChargeSpin", "4.5, 2, 1, 0.5, 2" ));

            /* TANK */
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonX,
                "Equipment_TankAttack1_Sprite", 7012, "LOC_ID_EQUIPMENT_TITLE_TNK_BasicAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicAttack", "LOC_ID_EQUIPMENT_DETAILS_TNK_BasicAttack", "4.5, 3.5"));
            // The Tank block fills indices 33 to 48 in X, Y, A, B order, so this SpinAttack row is
            // 34. Three of the four Tank X-slot rows share the integer 7012.
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonX,
                "Equipment_TankAttack2_Sprite", 7012, "LOC_ID_EQUIPMENT_TITLE_TNK_SpinAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_SpinAttack", "LOC_ID_EQUIPMENT_DETAILS_TNK_SpinAttack", "4, 4, 3"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonX,
                "Equipment_TankAttack3_Sprite", 7012, "LOC_ID_EQUIPMENT_TITLE_TNK_WindAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_WindAttack", "LOC_ID_EQUIPMENT_DETAILS_TNK_WindAttack", "4.5, 3.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonX,
                "Equipment_TankAttack4_Sprite", 7650, "LOC_ID_EQUIPMENT_TITLE_TNK_UnstopAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_UnstopAttack", "LOC_ID_EQUIPMENT_DETAILS_TNK_UnstopAttack", "6, 3.5"));

            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonY,
                "Equipment_TankBlock1_Sprite", 2295, "LOC_ID_EQUIPMENT_TITLE_TNK_BasicShield",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicShield", "LOC_ID_EQUIPMENT_DETAILS_TNK_BasicShield", "4, 1"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonY,
                "Equipment_TankBlock2_Sprite", 1275, "LOC_ID_EQUIPMENT_TITLE_TNK_SpikeShield",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_SpikeShield", "LOC_ID_EQUIPMENT_DETAILS_TNK_SpikeShield", "3, 1, 3, 2.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonY,
                "Equipment_TankBlock3_Sprite", 1275, "LOC_ID_EQUIPMENT_TITLE_TNK_TowerShield",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TowerShield", "LOC_ID_EQUIPMENT_DETAILS_TNK_TowerShield", "14, 1"));
            // Three of the four Tank Y-slot rows carry only two numbers, and this one ends in 0.
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonY,
                "Equipment_TankBlock4_Sprite", 2677, "LOC_ID_EQUIPMENT_TITLE_TNK_TitanShield",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TitanShield", "LOC_ID_EQUIPMENT_DETAILS_TNK_TitanShield", "5, 0"));

            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonA,
                "Equipment_TankDash1_Sprite", 833, "LOC_ID_EQUIPMENT_TITLE_TNK_BasicDash",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicDash", "LOC_ID_EQUIPMENT_DETAILS_TNK_BasicDash", "3, 3.5, 5, 4.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonA,
                "Equipment_TankDash2_Sprite", 952, "LOC_ID_EQUIPMENT_TITLE_TNK_BigDash",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BigDash", "LOC_ID_EQUIPMENT_DETAILS_TNK_BigDash", "6, 4.5, 5, 0.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonA,
                "Equipment_TankDash3_Sprite", 833, "LOC_ID_EQUIPMENT_TITLE_TNK_TeleDash",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_TeleDash", "LOC_ID_EQUIPMENT_DETAILS_TNK_TeleDash", "3, 3, 5, 6.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonA,
                "Equipment_TankDash4_Sprite", 2142, "LOC_ID_EQUIPMENT_TITLE_TNK_UnstopDash",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_UnstopDash", "LOC_ID_EQUIPMENT_DETAILS_TNK_UnstopDash", "3, 3, 5, 3.5"));

            // Tank B-slot rows, indices 45 to 48. Two of the four lists have five numbers and two
            // have four.
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonB,
                "Equipment_TankShout1_Sprite", 1020, "LOC_ID_EQUIPMENT_TITLE_TNK_BasicShout",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_BasicShout", "LOC_ID_EQUIPMENT_DETAILS_TNK_BasicShout", "3.5, 3, 5, 3.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonB,
                "Equipment_TankShout2_Sprite", 1147, "LOC_ID_EQUIPMENT_TITLE_TNK_LargeShout",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_LargeShout", "LOC_ID_EQUIPMENT_DETAILS_TNK_LargeShout", "1.5, 1.5, 5, 6"));
            // This list writes 1.0 with a decimal point next to plain integers, another case of
            // the mixed number formats across rows.
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonB,
                "Equipment_TankShout3_Sprite", 1020, "LOC_ID_EQUIPMENT_TITLE_TNK_FreezeShout",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_FreezeShout", "LOC_ID_EQUIPMENT_DETAILS_TNK_FreezeShout", "1.0, 1, 0, 4, 3"));
            EquipmentData.Add(new EquipmentData(ClassType.Tank, EquipmentSlotType.ButtonB,
                "Equipment_TankShout4_Sprite", 382, "LOC_ID_EQUIPMENT_TITLE_TNK_InvulnShout",
                "LOC_ID_EQUIPMENT_DESCRIPTION_TNK_InvulnShout", "LOC_ID_EQUIPMENT_DETAILS_TNK_InvulnShout", "3, 1.5, 0, 4, 2.5"));

            /* ENGINEER */
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonX,
                "Equipment_EngineerAttack1_Sprite", 7650, "LOC_ID_EQUIPMENT_TITLE_ENG_BasicAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicAttack", "LOC_ID_EQUIPMENT_DETAILS_ENG_BasicAttack", "3, 1, 3, 3.5, 4"));
            // The Engineer block fills indices 49 to 64 in X, Y, A, B order, so this MultiAttack
            // row is 50. Every Engineer X-slot list has five numbers.
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonX,
                "Equipment_EngineerAttack2_Sprite", 7650, "LOC_ID_EQUIPMENT_TITLE_ENG_MultiAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_MultiAttack", "LOC_ID_EQUIPMENT_DETAILS_ENG_MultiAttack", "4.0, 2, 1, 2.5, 3"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonX,
                "Equipment_EngineerAttack3_Sprite", 5737, "LOC_ID_EQUIPMENT_TITLE_ENG_StrongAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_StrongAttack", "LOC_ID_EQUIPMENT_DETAILS_ENG_StrongAttack", "5.0, 3, 2, 5.5, 1.5"));
            // This row's integer, 21037, is the largest in the table. Its number list also has a
            // double space after the first comma.
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonX,
                "Equipment_EngineerAttack4_Sprite", 21037, "LOC_ID_EQUIPMENT_TITLE_ENG_SemiAttack",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SemiAttack", "LOC_ID_EQUIPMENT_DETAILS_ENG_SemiAttack", "1,  1, 10, 4.5, 2.5"));

            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonY,
                "Equipment_EngineerBigShot1_Sprite", 1275, "LOC_ID_EQUIPMENT_TITLE_ENG_BasicBigShot",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicBigShot", "LOC_ID_EQUIPMENT_DETAILS_ENG_BasicBigShot", "3, 3.5, 3"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonY,
                "Equipment_EngineerBigShot2_Sprite", 1657, "LOC_ID_EQUIPMENT_TITLE_ENG_FastBigShot",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_FastBigShot", "LOC_ID_EQUIPMENT_DETAILS_ENG_FastBigShot", "1, 3, 5"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonY,
                "Equipment_EngineerBigShot3_Sprite", 765, "LOC_ID_EQUIPMENT_TITLE_ENG_SplashBigShot",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SplashBigShot", "LOC_ID_EQUIPMENT_DETAILS_ENG_SplashBigShot", "4, 3.5, 1, 2"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonY,
                "Equipment_EngineerBigShot4_Sprite", 1785, "LOC_ID_EQUIPMENT_TITLE_ENG_ReloadBigShot",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_ReloadBigShot", "LOC_ID_EQUIPMENT_DETAILS_ENG_ReloadBigShot", "4.5, 3.5, 1.5"));

            // Engineer A-slot rows, indices 57 to 60.
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonA,
                "Equipment_EngineerRoll1_Sprite", 1402, "LOC_ID_EQUIPMENT_TITLE_ENG_BasicRoll",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicRoll", "LOC_ID_EQUIPMENT_DETAILS_ENG_BasicRoll", "6.5, 2.5")); 
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonA,
                "Equipment_EngineerRoll2_Sprite", 892, "LOC_ID_EQUIPMENT_TITLE_ENG_SlowRoll",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SlowRoll", "LOC_ID_EQUIPMENT_DETAILS_ENG_SlowRoll", "4.5, 5, 2, 2.5"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonA,
                "Equipment_EngineerRoll3_Sprite", 1020, "LOC_ID_EQUIPMENT_TITLE_ENG_SpeedRoll",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_SpeedRoll", "LOC_ID_EQUIPMENT_DETAILS_ENG_SpeedRoll", "5, 2.5, 1"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonA,
                "Equipment_EngineerRoll4_Sprite", 1275, "LOC_ID_EQUIPMENT_TITLE_ENG_ReloadRoll",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_ReloadRoll", "LOC_ID_EQUIPMENT_DETAILS_ENG_ReloadRoll", "6, 1.5"));

            // Engineer B-slot rows, indices 61 to 64, each with five numbers in its list.
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonB,
                "Equipment_EngineerTurret1_Sprite", 5950, "LOC_ID_EQUIPMENT_TITLE_ENG_BasicDrone",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_BasicDrone", "LOC_ID_EQUIPMENT_DETAILS_ENG_BasicDrone", "3, 2, 2, 3, 5"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonB,
                "Equipment_EngineerTurret2_Sprite", 10710, "LOC_ID_EQUIPMENT_TITLE_ENG_MultiDrone",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_MultiDrone", "LOC_ID_EQUIPMENT_DETAILS_ENG_MultiDrone", "0.5, 1.5, 1.5, 3.5, 4"));
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonB,
                "Equipment_EngineerTurret3_Sprite", 10115, "LOC_ID_EQUIPMENT_TITLE_ENG_StunDrone",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_StunDrone", "LOC_ID_EQUIPMENT_DETAILS_ENG_StunDrone", "3, 5, 4.5, 3.5, 4"));
            // Last row, index 64, which equals the value TotalEntries() returns. Rows appended
            // after it get higher indices and raise the counts below with no other edits needed.
            EquipmentData.Add(new EquipmentData(ClassType.Engineer, EquipmentSlotType.ButtonB,
                "Equipment_EngineerTurret4_Sprite", 6545, "LOC_ID_EQUIPMENT_TITLE_ENG_AirDrone",
                "LOC_ID_EQUIPMENT_DESCRIPTION_ENG_AirDrone", "LOC_ID_EQUIPMENT_DETAILS_ENG_AirDrone", "5, 3, 1.5, 4.5, 5"));
        }

        /// <summary>
        /// Counts every real equipment row by taking the list size and dropping the index-0
        /// placeholder: with 65 rows after Initialize it returns 64. The result also equals the
        /// highest valid index, so a loop from 1 to TotalEntries() inclusive visits each real row
        /// once.
        /// </summary>
        public static int TotalEntries()
        {
            // The minus one assumes exactly one placeholder. A second ClassType.None row would be
            // counted here but skipped by the slot-only overload.
            return EquipmentData.Count -1;
        }

        /// <summary>
        /// Linear scan that counts rows whose class matches. Each of the four classes returns 16,
        /// and ClassType.None returns 1 because the placeholder is included.
        /// </summary>
        public static int TotalEntries(ClassType classType)
        {
            int value = 0;
            foreach(EquipmentData data in EquipmentData)
            {
                if (data.classType == classType)
                    value++;
            }
            return value;
        }

        /// <summary>
        /// Counts the rows in one slot across all classes, excluding the placeholder by its class.
        /// For ButtonA this yields 16, four from each class. Without the None test it would yield
        /// 17, since the placeholder is also ButtonA.
        /// </summary>
        public static int TotalEntries(EquipmentSlotType slotType)
        {
            int value = 0;
            foreach (EquipmentData data in EquipmentData)
            {
                if (data.classType != ClassType.None &&
                    data.equipmentSlotType == slotType)
                    value++;
            }
            return value;
        }

        /// <summary>
        /// Counts rows matching both class and slot, and every real class-and-slot pair gives 4,
        /// for example Tank with ButtonY. Unlike the slot-only overload, it applies no placeholder
        /// filter, so ClassType.None with ButtonA gives 1 and None with any other slot gives 0.
        /// </summary>
        public static int TotalEntries(ClassType classType, EquipmentSlotType slotType)
        {
            int value = 0;
            foreach (EquipmentData data in EquipmentData)
            {
                if (data.equipmentSlotType == slotType &&
                    data.classType == classType)
                    value++;
            }
            // Returns 0 rather than throwing when nothing matches, such as a slot value that no
            // row uses.
            return value;
        }
    }
}
