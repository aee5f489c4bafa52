using System.IO;
using System.Linq;
using Brawler2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    // The story's ends, played by a new profile's player on easy mode: Cronus's arena, entered as the map enters it, plays
    // his intro, which flies him in to his marker on the floor; he comes out there, the player's attacks beat him, and the
    // wrap-up leads on to the end cutscene, the credits (whose ending dialogue is the false end), Act 8 and the camp.
    // Prometheus's arena leads on to the true end.
    [Collection("Game")]
    public class StoryEndTests
    {
        private GameBoot m_boot;
        private GameController m_game;

        public StoryEndTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
        }

        private string Screen
        {
            get { return m_game.ScreenManager.IsLoading() ? "" : m_game.ScreenManager.CurrentScreen.GetType().Name; }
        }

        // Runs the game as a player who presses on with Enter (every other frame: each line of dialogue, the wrap-up; held
        // so half the time, it speeds the credits) until the screen named is up, for so many frames at most; whether it came.
        private bool PressOnTo(string screen, int frames)
        {
            for (int i = 0; i < frames && Screen != screen; i++)
            {
                GameInput.Hold(Keys.Enter, i % 2 == 0);
                m_game.RunOneFrame();
            }
            GameInput.Release();
            return Screen == screen;
        }

        [Fact]
        public void CronusArena_PlaysHisIntro_IsBeatenOnTheFloor_AndLeadsToTheEndAndTheCredits()
        {
            PlayerObj player = GameInput.NewProfile(m_boot, "END", ClassType.Tank, ClassType.Fighter);
            GameInput.TakeEasyMode(m_game);
            try
            {
                Net.Master.MapLoadLevel("Level_W05_TitanBoss_01", 0);
                m_game.ScreenManager.LoadScreen("Level_W05_TitanBoss_01", 0);
                Assert.True(PressOnTo("Level_W05_TitanBoss_01", 600));
                ArenaScreen arena = m_game.ScreenManager.arenaScreen;
                EnemyObj cronus = arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).First(e => e is Boss_Cronus);
                Assert.True(GameInput.Fight(m_game, player, () => m_game.ScreenManager.CurrentScreenType == ScreenType.Versus, 900));
                Assert.False(cronus.Active);
                Assert.Equal(new Vector2(1300, 700), cronus.Position); // his marker, on the floor

                Assert.True(GameInput.Fight(m_game, player, () => m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp, 9000, cronus));
                Assert.True(cronus.IsKilled);
                Assert.Equal(SongType.World5_Boss, arena.currentSongType); // his song, from the end of his intro
                Assert.True(PressOnTo("Cutscene_W05_End_01", 600));
                Assert.True(PressOnTo("CreditsScreen", 6000));
                Assert.True(PressOnTo("Cutscene_Act8", 6000));
                Assert.True(player.END_FALSE);
                Assert.True(PressOnTo("Camp_W01", 1200));
            }
            finally
            {
                GameInput.Release();
                GameKeys.BackToTitle(m_boot);
                File.Delete(GameKeys.ProfileFile(m_boot, 1));
            }
        }

        // The true end: Prometheus's arena, entered as the map enters it, plays his intro before he comes out; the player's
        // attacks beat him on the floor, where he lands, teleports and summons, and the wrap-up leads on to the Act 10 card,
        // the end cutscene, the parade to its end, the special credits and the camp.
        [Fact]
        public void PrometheusArena_IsWon_AndLeadsThroughTheParadeToTheSpecialCreditsAndTheCamp()
        {
            PlayerObj player = GameInput.NewProfile(m_boot, "END", ClassType.Tank, ClassType.Fighter);
            GameInput.TakeEasyMode(m_game);
            try
            {
                Net.Master.MapLoadLevel("Level_W99_TitanBoss_01", 0);
                m_game.ScreenManager.LoadScreen("Level_W99_TitanBoss_01", 0);
                Assert.True(PressOnTo("Level_W99_TitanBoss_01", 600));
                ArenaScreen arena = m_game.ScreenManager.arenaScreen;
                EnemyObj prometheus = arena.currentAndGlobalEnemyArray.data.Take(arena.currentAndGlobalEnemyArray_count).First(e => e is Boss_Prometheus);
                Assert.True(GameInput.Fight(m_game, player, () => m_game.ScreenManager.CurrentScreenType == ScreenType.Versus, 900));
                Assert.False(prometheus.Active); // his intro plays before he comes out
                Assert.True(GameInput.Fight(m_game, player, () => m_game.ScreenManager.CurrentScreenType == ScreenType.WrapUp, 20000, prometheus));
                Assert.True(prometheus.IsKilled);
                foreach (string screen in new[] { "Cutscene_Act10_Prometheus", "Cutscene_W99_End_01", "Cutscene_W01_Parade", "SpecialCreditsScreen", "Camp_W01" })
                {
                    Assert.True(PressOnTo(screen, 12000), screen);
                }
                Assert.True(player.END_TRUE);
            }
            finally
            {
                GameInput.Release();
                GameKeys.BackToTitle(m_boot);
                File.Delete(GameKeys.ProfileFile(m_boot, 1));
            }
        }
    }
}
