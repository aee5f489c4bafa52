/*
 * Scripted interlude camera push with checkpoints disabled. PushCamera tweens the camera's X to
 * zone marker "0" over 3 seconds with camera logic switched off. After the same 3 seconds it calls
 * PushCameraComplete, which scatters every active player near the marker and turns camera logic
 * back on.
 */
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class Level_W01_Interlude_03 : ArenaScreen
    {
        public Level_W01_Interlude_03(GameController game) : base(game)
        {
            isInterlude = true;
            disableCheckpoints = true;
        }

        public void PushCamera()
        {
            MarkerObj markerObj = currentZone.getMarkerObj("0");
            disableAllCameraLogic = true;
            disableCharacterCameraBounds = true; // Temporarily override the camera bounds to the zone rect.
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_through_clouds", null, false, false);
            Tweener.Tween.To(Camera, 3f, Tweener.Ease.Quad.EaseInOut, "X", markerObj.X);
            // Scheduled by name with the same 3-second delay as the tween, so players move when
            // the camera arrives. The marker position is passed as the single argument.
            Tweener.Tween.RunFunction(3f, this, "PushCameraComplete", new object[] { markerObj.Position });
        }

        public void PushCameraComplete(Vector2 markerPos)
        {
            PlayerManager playerManager = Game.PlayerManager;
            // i holds the active player count and j walks the array up to it.
            for (int i = playerManager.activePlayerArray_count, j = 0; j < i; j++)
            {
                PlayerObj player = playerManager.activePlayerArray[j];

                // Each player lands within ±10 horizontally and ±50 vertically of the marker.
                float xPos = markerPos.X + RNG.get(1115).RandomFloat(-10, 10);
                float yPos = markerPos.Y + RNG.get(1116).RandomFloat(-50, 50);

                player.currentPlayerClass.Position = new Vector2(xPos, yPos);
            }

            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;
        }
    }
}
