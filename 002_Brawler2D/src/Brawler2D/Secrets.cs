/*
 * Carries out one-off secret events: ExecuteSecret maps each Secret value to the method of the
 * same name. Each method first passes its value to Net.Master.Secret, then applies the local
 * effect, and all of them play the secret stinger. Map unlocks set a stage's state for all players
 * before InitializeZoneStates rebuilds the map from the host player's data, and
 * RunVisibilityAnimations then reveals the change. Some unlocks also move the map to the new zone,
 * while the others show a message, a note picture or nothing beyond the stinger.
 */
using System;
using InputSystem2;
using Microsoft.Xna.Framework;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tweener;
using Microsoft.Win32;

namespace Brawler2D
{
    public static class Secrets
    {
        /// <summary>
        /// Each member has a matching static method below.
        /// </summary>
        public enum Secret
        {
            MultiClass,
            UnlockPrometheusNote,
            W04S02,
            W03I02,
            W02S04,
            W02S06,
            W01S02,
            W02S03,
            W01I02,
            DisplaySecretMonolith
        }

        /// <summary>
        /// Every member has its own case, so only an integer cast outside the ten members reaches
        /// default, which does nothing.
        /// </summary>
        public static void ExecuteSecret(Secret s)
        {
            switch (s)
            {
                case Secret.MultiClass:
                    Secrets.MultiClass();
                    break;
                case Secret.UnlockPrometheusNote:
                    Secrets.UnlockPrometheusNote();
                    break;
                case Secret.W04S02:
                    Secrets.W04S02();
                    break;
                case Secret.W03I02:
                    Secrets.W03I02();
                    break;
                case Secret.W02S04:
                    Secrets.W02S04();
                    break;
                case Secret.W02S06:
                    Secrets.W02S06();
                    break;
                case Secret.W01S02:
                    Secrets.W01S02();
                    break;
                case Secret.W02S03:
                    Secrets.W02S03();
                    break;
                case Secret.W01I02:
                    Secrets.W01I02();
                    break;
                case Secret.DisplaySecretMonolith:
                    Secrets.DisplaySecretMonolith();
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Triggers the achievement, shows the localized same-class message on the arena screen
        /// with a 3.0 argument, and logs to the console.
        /// </summary>
        public static void MultiClass()
        { 
            Net.Master.Secret(Secret.MultiClass);
            AchievementHelper.TriggerAchievement(AchievementType.SECRET_MULTICLASS);
            BrawlerScreen.PlaySecretStinger();
            Net.GetScreen<ArenaScreen>().DisplayMessageText("LOC_ID_OPTIONS_SAME_CLASS_UNLOCKED", 3.0f);
            System.Console.WriteLine("SAME CLASS MODE AVAILABLE");
        }

        /// <summary>
        /// After the stinger, asks the wrap-up screen to show its monolith.
        /// </summary>
        public static void UnlockPrometheusNote()
        {
            Net.Master.Secret(Secret.UnlockPrometheusNote);
            BrawlerScreen.PlaySecretStinger();
            Net.GetScreen<WrapUpScreen>().DisplaySecretMonolith();
            System.Console.WriteLine("UNLOCKED PROMETHEUS NOTE");
        }

        /// <summary>
        /// The stage state must be set before InitializeZoneStates so that the rebuilt zones see
        /// the unlock; the map then moves to the zone tagged "AA1".
        /// </summary>
        public static void W04S02()
        {
            Net.Master.Secret(Secret.W04S02);
            Net.pm.SetAllPlayerStageState("Level_W04_Special_02", StageState.Unlocked, false, true, true);
            Net.GetScreen<MapScreen>().InitializeZoneStates(Net.pm.hostPlayer);
            Net.GetScreen<MapScreen>().RunVisibilityAnimations(0.0f, true);
            BrawlerScreen.PlaySecretStinger();
            Net.GetScreen<MapScreen>().MoveToZone(Net.GetScreen<MapScreen>().getZoneByTag("AA1"), "Up", true);
        }

        /// <summary>
        /// Besides the stage unlock, sets zone A4 to unlocked and clears B6's forced lock before
        /// the zone states are rebuilt.
        /// </summary>
        public static void W03I02()
        {
            Net.Master.Secret(Secret.W03I02);
            Net.GetScreen<MapScreen>().getZoneByTag("A4").stageState = StageState.Unlocked;
            Net.GetScreen<MapScreen>().getZoneByTag("B6").forceLockNode = false;
            Net.pm.SetAllPlayerStageState("Level_W03_Interlude_02", StageState.Unlocked, false, true, true);
            Net.GetScreen<MapScreen>().InitializeZoneStates(Net.pm.hostPlayer);
            Net.GetScreen<MapScreen>().RunVisibilityAnimations(0.0f, true);
            BrawlerScreen.PlaySecretStinger();
        }

        /// <summary>
        /// Same order as the other unlocks, but the zone to move to is found by stage name instead
        /// of by tag.
        /// </summary>
        public static void W02S04()
        {
            Net.Master.Secret(Secret.W02S04);
            Net.pm.SetAllPlayerStageState("Level_W02_Special_04", StageState.Unlocked, false, true, true);
            Net.GetScreen<MapScreen>().InitializeZoneStates(Net.pm.hostPlayer);
            Net.GetScreen<MapScreen>().RunVisibilityAnimations(0.0f, true);
            BrawlerScreen.PlaySecretStinger();
            Net.GetScreen<MapScreen>().MoveToZone(Net.GetScreen<MapScreen>().getZoneByStageName("Level_W02_Special_04"), "Right", true);
        }

        public static void W02S06()
        {
            Net.Master.Secret(Secret.W02S06);
            Net.pm.SetAllPlayerStageState("Level_W02_Special_06", StageState.Unlocked, false, true, true);
            Net.GetScreen<MapScreen>().InitializeZoneStates(Net.pm.hostPlayer);
            Net.GetScreen<MapScreen>().RunVisibilityAnimations(0.0f, true);
            BrawlerScreen.PlaySecretStinger();
        }

        /// <summary>
        /// Marks the world-one map as playing a secret, shakes the map, and marks "SecretButton03"
        /// beaten alongside the stage unlock. It runs the visibility animations with false instead
        /// of true, then calls the map's SecretAnimationComplete 1.5 s later.
        /// </summary>
        public static void W01S02()
        {
            Net.Master.Secret(Secret.W01S02);
            Net.GetScreen<Map_World_01>().m_isPlayingSecret = true;
            Net.GetScreen<MapScreen>().ShakeScreen(1.0f, Vector2.One);
            Net.pm.SetAllPlayerStageState("SecretButton03", StageState.Beaten, true, false, false);
            Net.pm.SetAllPlayerStageState("Level_W01_Special_02", StageState.Unlocked, false, true, true);
            Net.GetScreen<MapScreen>().InitializeZoneStates(Net.pm.hostPlayer);
            Net.GetScreen<MapScreen>().RunVisibilityAnimations(0.0f, false);
            Tween.RunFunction(1.5f, Net.GetScreen<MapScreen>(), "SecretAnimationComplete");
            BrawlerScreen.PlaySecretStinger();
        }

        public static void W02S03()
        {
            Net.Master.Secret(Secret.W02S03);
            Net.pm.SetAllPlayerStageState("Level_W02_Special_03", StageState.Unlocked, false, true, true);
            Net.GetScreen<MapScreen>().InitializeZoneStates(Net.pm.hostPlayer);
            Net.GetScreen<MapScreen>().RunVisibilityAnimations(0.0f, true);
            BrawlerScreen.PlaySecretStinger();
        }

        /// <summary>
        /// Only reports the secret and plays the stinger.
        /// </summary>
        public static void W01I02()
        {
            Net.Master.Secret(Secret.W01I02);
            BrawlerScreen.PlaySecretStinger();
        }

        /// <summary>
        /// Sets the note container only when the picture screen lookup returns one, then displays
        /// the picture screen for the host player's controller either way.
        /// </summary>
        public static void DisplaySecretMonolith()
        {
            Net.Master.Secret(Secret.DisplaySecretMonolith);
            BrawlerScreen.PlaySecretStinger();
            PictureScreen pictureScreen = Net.sm.GetScreenFromType(ScreenType.Picture, false) as PictureScreen;
            if (pictureScreen != null)
            {
                pictureScreen.SetContainer("UI_PromFull_W99_Note_01a_Container");
            }
            Net.sm.DisplayScreen(ScreenType.Picture, (int)Net.pm.hostPlayer.controllerIndex);
        }
    }
}
