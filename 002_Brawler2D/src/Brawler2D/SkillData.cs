/*
 * Holds one skill's settings as public fields, set by the single constructor straight from its
 * positional arguments, with no checks or derived values.
 */
using JalmeVik;
using InputSystem2;

namespace Brawler2D
{
    public class SkillData
    {
        public ClassType classType;
        public float modPerLvl;
        /// <summary>
        /// A byte, so the level cap can only range from 0 to 255; the constructor fills it from its
        /// maxPts argument.
        /// </summary>
        public byte maxLevel;
        /// <summary>
        /// Filled from the constructor's minLvl argument.
        /// </summary>
        public int minNeededToUnlock;
        public string iconName;
        /// <summary>
        /// This false initializer, like the one on isMultiplier, is always overwritten, because the
        /// only constructor assigns both fields.
        /// </summary>
        public bool showBaseStat = false;
        public bool isMultiplier = false;
        public string titleLocID;
        public string flavourLocID;
        public string descripLocID;
        public int cost;
        public int costAppreciation;
        public string levelUpLocID;
        public int scalingAppreciation;

        /// <summary>
        /// Arguments map to fields by position, and levelUpLocID comes before cost here, unlike the
        /// field order, so callers must follow this parameter list.
        /// </summary>
        public SkillData(ClassType classType, float modPerLvl, byte maxPts, int minLvl, string iconName,
                         bool showBaseStat, bool isMultiplier, string titleLocID, string flavourLocID,
                         string descripLocID, string levelUpLocID, int cost, int costAppreciation, int scalingAppreciation)
        {
            this.classType = classType;
            this.modPerLvl = modPerLvl;
            this.maxLevel = maxPts;
            this.minNeededToUnlock = minLvl;
            this.iconName = iconName;
            this.showBaseStat = showBaseStat;
            this.isMultiplier = isMultiplier;
            this.titleLocID = titleLocID;
            this.flavourLocID = flavourLocID;
            this.descripLocID = descripLocID;
            this.levelUpLocID = levelUpLocID;
            this.cost = cost;
            this.costAppreciation = costAppreciation;
            this.scalingAppreciation = scalingAppreciation;
        }
    }
}
