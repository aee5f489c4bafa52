/*
 * Queues three equipment-wall tutorial lines: two left-side lines with different tank portraits,
 * then one right-side line. Each Add call gets its own SetPortraits call just before it.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_EquipmentWall_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            DS.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_EQUIPMENT_WALL_1", 0.0f);

            DS.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_EQUIPMENT_WALL_2", 0.0f);

            // All six slots are emptied before the third line, so it is added with no portrait
            // sprite and no name key.
            DS.SetPortraits("", "", "", "", "", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_EQUIPMENT_WALL_3", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
