/*
 * Describes one piece of equipment: the class and slot it belongs to, its icon sprite,
 * localization keys for its texts, a star-values string and a mastery cap, all set once by the
 * constructor.
 */
namespace Brawler2D
{
    public class EquipmentData
    {
        public ClassType classType;
        public EquipmentSlotType equipmentSlotType;
        public string iconSpriteName;

        public string titleLocID;
        public string descripLocID;
        public string detailsLocID;
        public string starValues;
        public int maxMasteryAmount;

        /// <summary>
        /// The argument order differs from the field order: masteryAmount comes before the text IDs
        /// and is stored as maxMasteryAmount.
        /// </summary>
        public EquipmentData(ClassType classType, EquipmentSlotType equipmentSlotType, string iconSpriteName, int masteryAmount, string titleLocID, string descripLocID, string detailsLocID, string starValues)
        {
            this.classType = classType;
            this.equipmentSlotType = equipmentSlotType;
            this.iconSpriteName = iconSpriteName;
            this.titleLocID = titleLocID;
            this.descripLocID = descripLocID;
            this.detailsLocID = detailsLocID;
            this.maxMasteryAmount = masteryAmount;
            this.starValues = starValues;
        }
    }
}
