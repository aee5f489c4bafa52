/*
 * Runs a desert arena level with ambience but no default song. When PushCamera is called, it takes
 * the camera off its normal logic and tweens it vertically to marker "0" over two seconds. A
 * delayed call then drops every active player near that marker and hands the camera back to its
 * usual logic.
 */
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    internal class Level_W04_Special_02 : ArenaScreen
    {
        public Level_W04_Special_02(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.None;
            m_ambienceEventName = "event:/SFX/Environments/Desert/sfx_env_desert";
        }

        public void PushCamera()
        {
            MarkerObj marker = currentZone.getMarkerObj("0");
            disableAllCameraLogic = true;
            disableCharacterCameraBounds = true;

            GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_through_clouds");
            // The tween and the delayed call both last 2 seconds, so the players are moved just as
            // the camera arrives.
            Tween.To(Camera, 2f, Ease.Quad.EaseInOut, "Y", marker.Y);
            Tween.RunFunction(2f, this, "PushCameraComplete", marker.Position);
        }

        public void PushCameraComplete(Vector2 markerPos)
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                // Each player lands up to 50 units left or right of the marker and up to 10 units
                // above or below it.
                Game.PlayerManager.activePlayerArray[i].currentPlayerClass.Position =
                    new Vector2(markerPos.X + RNG.get(814).RandomFloat(-50f, 50f), 
                        markerPos.Y + RNG.get(815).RandomFloat(-10f, 10f));
            }

            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;
        }
    }
}
