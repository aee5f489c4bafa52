/*
 * Queues two left-side lines from one speaker, swapping only the sprite, and then displays the
 * dialogue screen for the host controller index.
 */
using System;

namespace Brawler2D
{  
    public class Dialogue_MirageRoad_01: IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, String stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            diaScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MIRAGE_ROAD_1", 0, true);
            // The name key stays fourth and the fifth string stays empty, since no right-side line
            // is added in this scene.
            diaScreen.SetPortraits("Portrait_EngineerPlotting_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            diaScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MIRAGE_ROAD_2", 0, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }

}
