using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class SkillEV
    {
        private const byte PRIMARY_MAX_LEVEL = 14;
        private const byte SPECIAL_MAX_LEVEL = 3;

        // Where the class's starting skill (HP) sits in the skill tree container
        public static Vector2 SKILL_STARTING_POSITION = new Vector2(0, -95);

        // Percentages of all skill levels bought at which the camp's skill board shows its next frame
        public static int[] SkillSpriteArray = { 1, 20, 40, 60, 80, 100 };

        // One entry per SkillType, by its index
        public static List<SkillData> SkillData;
        public static List<SkillType> SpecialSkillTypes;

        // The trees, as the skill tree draws them: 17 rows of 14, skills at even places (0 empty, 1 a linker between two)
        public static int[,] EngineerUpgradeTree;
        public static int[,] FighterUpgradeTree;
        public static int[,] SniperUpgradeTree;
        public static int[,] TankUpgradeTree;
        public static int[,] TreasuryUpgradeTree;

        public static void Initialize()
        {
            SkillData = new List<SkillData>(new SkillData[(int)SkillType.ENDOFLINE]);
            SpecialSkillTypes = new List<SkillType>();

            Add(SkillType.None, ClassType.None, 0, 0, 0, -1, 0, 0);
            Add(SkillType.Linker, ClassType.None, 0, 0, 0, -1, 0, 0);

            /* CLASS TREES: HP, ATK, TEC, the passive, then the equipment skills with their amounts a level */
            EngineerUpgradeTree = AddClassTree(ClassType.Engineer, SkillType.HP_Eng, SkillType.ATK_Eng, SkillType.TEC_Eng, SkillType.Passive_Eng,
                (SkillType.Eng_Pistol_Capacity, 0.2f), (SkillType.Eng_Pistol_Range, 0.1f), (SkillType.Eng_Turret_Range, 0.15f), (SkillType.Eng_Turret_Duration, 0.15f),
                (SkillType.Eng_BigShot_LastShot, 0.1f), (SkillType.Eng_BigShot_Burn, 0.1f), (SkillType.Eng_Reload_Buff, 1f), (SkillType.Eng_Roll_Power, 0.1f));
            SniperUpgradeTree = AddClassTree(ClassType.Sniper, SkillType.HP_Snp, SkillType.ATK_Snp, SkillType.TEC_Snp, SkillType.Passive_Snp,
                (SkillType.Snp_Rifle_Focus, 0.05f), (SkillType.Snp_Rifle_Skeet, 0.2f), (SkillType.Snp_Grap_Stun, 1f), (SkillType.Snp_Grap_Speed, 0.2f),
                (SkillType.Snp_Mine_Slow, 1f), (SkillType.Snp_Mine_Grapnel, 0.1f), (SkillType.Snp_Emp_CD, 0.5f), (SkillType.Snp_Emp_Speed, 0.1f));
            TankUpgradeTree = AddClassTree(ClassType.Tank, SkillType.HP_Tank, SkillType.ATK_Tank, SkillType.TEC_Tank, SkillType.Passive_Tank,
                (SkillType.Tank_Shield_HPStrength, 0.1f), (SkillType.Tank_Shield_Survivor, 0.1f), (SkillType.Tank_Block_Glance, 0.1f), (SkillType.Tank_Block_Reflect, 0.1f),
                (SkillType.Tank_Shout_Regen, 0.05f), (SkillType.Tank_Shout_Scale, 0.1f), (SkillType.Tank_Dash_Charge, 0.1f), (SkillType.Tank_Dash_Duration, 0.15f));
            FighterUpgradeTree = AddClassTree(ClassType.Fighter, SkillType.HP_Fight, SkillType.ATK_Fight, SkillType.TEC_Fight, SkillType.Passive_Fight,
                (SkillType.Fight_Hammer_Buff, 0.5f), (SkillType.Fight_Hammer_CD, 0.25f), (SkillType.Fight_Counter_Duration, 0.15f), (SkillType.Fight_Counter_Speed, 1f),
                (SkillType.Fight_Spin_DmgReduction, 0.1f), (SkillType.Fight_Spin_Duration, 0.15f), (SkillType.Fight_Leap_Shred, 0.1f), (SkillType.Fight_Leap_Radius, 0.1f));

            /* TREASURY: upgrades for every class, bought up to five times, then the trophies found in the levels
               (level -1 until found) and bought once; the last few are not sold */
            List<SkillType> treasuryItems = new List<SkillType>();
            for (SkillType type = SkillType.HP_All; type <= SkillType.Medpack_Health_All; type++)
            {
                Add(type, ClassType.None, type == SkillType.Invuln_Time_All ? 0.25f : 0.05f, 5, 0, 1500, 750, 100);
                treasuryItems.Add(type);
            }
            for (SkillType type = SkillType.Shop_All; type <= SkillType.Extra_All; type++)
            {
                bool sold = type <= SkillType.MusicKit02_All;
                Add(type, ClassType.None, 1, 1, 0, sold ? 2500 : -1, 0, 0);
                if (sold)
                    treasuryItems.Add(type);
            }
            // Four shelves of seven, on the even rows; HP_All is where the cursor starts
            TreasuryUpgradeTree = new int[7, 7];
            for (int i = 0; i < treasuryItems.Count; i++)
            {
                TreasuryUpgradeTree[(i / 7) * 2, i % 7] = (int)treasuryItems[i];
            }

            /* STORY ITEMS: Prometheus's clues and notes and the crystal shards, found and never sold */
            for (SkillType type = SkillType.W01_PromClue_01; type <= SkillType.CrystalShard_W99_01; type++)
            {
                Add(type, ClassType.None, 1, 1, 0, -1, 0, 0);
            }

            /* CLASS UNLOCKS: given by play, not bought in the trees (cost 0) */
            for (SkillType type = SkillType.ENG_Eng; type < SkillType.ENDOFLINE; type++)
            {
                string name = type.ToString().Replace("ENG_", "");
                ClassType classType = name.Contains("Eng") ? ClassType.Engineer : name.Contains("Snp") ? ClassType.Sniper
                    : name.Contains("Tank") ? ClassType.Tank : ClassType.Fighter;
                Add(type, classType, 1, 1, 0, 0, 0, 0);
            }
        }

        /// <summary>The levels that can be bought in every class tree.</summary>
        public static int GetTotalSkillLevels()
        {
            return GetTotalClassSkillLevels(ClassType.Engineer) + GetTotalClassSkillLevels(ClassType.Fighter) +
                   GetTotalClassSkillLevels(ClassType.Sniper) + GetTotalClassSkillLevels(ClassType.Tank);
        }

        /// <summary>The levels that can be bought in the tree of one class.</summary>
        public static int GetTotalClassSkillLevels(ClassType classType)
        {
            int[,] tree = classType == ClassType.Engineer ? EngineerUpgradeTree : classType == ClassType.Fighter ? FighterUpgradeTree
                : classType == ClassType.Sniper ? SniperUpgradeTree : TankUpgradeTree;
            int total = 0;
            foreach (int skill in tree)
            {
                if (skill > 1)
                {
                    total += SkillData[skill].maxLevel;
                }
            }
            return total;
        }

        /// <summary>An amount under 0.25 a level is a fraction (shown as a percentage); larger ones are points or seconds.</summary>
        private static void Add(SkillType type, ClassType classType, float modPerLvl, byte maxLevel, int minLevel,
                                int cost, int costAppreciation, int scalingAppreciation)
        {
            string name = type.ToString();
            string iconName = (classType == ClassType.None ? "Trophy_" : "SkillTree_") + name + "_Sprite";
            SkillData[(int)type] = new SkillData(classType, modPerLvl, maxLevel, minLevel, iconName, maxLevel == PRIMARY_MAX_LEVEL, modPerLvl < 0.25f,
                "LOC_ID_SKILLTITLE_" + name, "LOC_ID_SKILLDETAILS_" + name, "LOC_ID_SKILLDESCRIPTION_" + name, "LOC_ID_LEVELTEXT_" + name,
                cost, costAppreciation, scalingAppreciation);
        }

        /// <summary>
        /// Adds a class's skills and lays out its tree: HP in the middle, ATK left of it and TEC right, the passive below;
        /// the eight equipment skills (each followed by its amount a level) hang off ATK and TEC, the outer ones needing
        /// more class levels.
        /// </summary>
        private static int[,] AddClassTree(ClassType classType, SkillType hp, SkillType atk, SkillType tec, SkillType passive,
                                           params (SkillType type, float modPerLvl)[] specials)
        {
            Add(hp, classType, 10, PRIMARY_MAX_LEVEL, 0, 150, 40, 2);
            Add(atk, classType, 1, PRIMARY_MAX_LEVEL, 0, 150, 40, 2);
            Add(tec, classType, 1, PRIMARY_MAX_LEVEL, 0, 150, 40, 2);
            Add(passive, classType, 0.05f, SPECIAL_MAX_LEVEL, 3, 600, 300, 50);
            SpecialSkillTypes.Add(passive);

            int[,] tree = new int[17, 14];
            // Row and column of each equipment skill: on each side a chain of two from ATK/TEC, and two next to it
            int[,] places = { { 2, 2 }, { 0, 2 }, { 0, 4 }, { 4, 4 }, { 2, 10 }, { 0, 10 }, { 0, 8 }, { 4, 8 } };
            for (int s = 0; s < specials.Length; s++)
            {
                int row = places[s, 0];
                int col = places[s, 1];
                Add(specials[s].type, classType, specials[s].modPerLvl, SPECIAL_MAX_LEVEL, row == 0 && (col == 2 || col == 10) ? 8 : 4, 500, 250, 40);
                SpecialSkillTypes.Add(specials[s].type);
                tree[row, col] = (int)specials[s].type;
            }
            tree[2, 6] = (int)hp;
            tree[2, 4] = (int)atk;
            tree[2, 8] = (int)tec;
            tree[4, 6] = (int)passive;

            int[,] linkers = { { 2, 5 }, { 2, 7 }, { 3, 6 }, { 1, 2 }, { 2, 3 }, { 1, 4 }, { 3, 4 }, { 1, 10 }, { 2, 9 }, { 1, 8 }, { 3, 8 } };
            for (int l = 0; l < linkers.GetLength(0); l++)
            {
                tree[linkers[l, 0], linkers[l, 1]] = (int)SkillType.Linker;
            }
            return tree;
        }
    }
}
