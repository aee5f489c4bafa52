using System;
using System.IO;
using Brawler2D;
using FMOD;
using FMOD.Studio;
using JalmeVik;
using Microsoft.Xna.Framework;
using Steamworks;
using Xunit;

namespace Tests.Sound
{
    public class SoundTests : IDisposable
    {
        private const string MUSIC = "event:/Music/mus_fe_title_screen";
        private const string EFFECT = "event:/SFX/Props/Other/sfx_prop_chest_dud";

        private string m_bankPath;
        private FMODManager m_manager;

        public SoundTests()
        {
            // The stand-in reads nothing from a bank: an empty file is a bank.
            m_bankPath = Path.Combine(Path.GetTempPath(), "SoundTests_" + Guid.NewGuid().ToString("N"));
            File.WriteAllBytes(m_bankPath + ".bank", new byte[0]);
            m_manager = new FMODManager(64);
            m_manager.LoadEngine(null, false);
            m_manager.LoadBank(m_bankPath, true);
        }

        public void Dispose()
        {
            File.Delete(m_bankPath + ".bank");
        }

        private static PLAYBACK_STATE State(EventInstance instance)
        {
            PLAYBACK_STATE state;
            instance.getPlaybackState(out state);
            return state;
        }

        private static bool Paused(EventInstance instance)
        {
            bool paused;
            instance.getPaused(out paused);
            return paused;
        }

        private static float Volume(EventInstance instance)
        {
            float volume;
            instance.getVolume(out volume);
            return volume;
        }

        private static float Pitch(EventInstance instance)
        {
            float pitch;
            instance.getPitch(out pitch);
            return pitch;
        }

        [Fact]
        public void PlayEvent_PlaysMusicAndEffects_UntilStopAllEventsStopsThem()
        {
            EventInstance music = m_manager.PlayEvent(MUSIC, null, false, true);
            EventInstance effect = m_manager.PlayEvent(EFFECT);
            m_manager.Update(0.016f);
            Assert.Equal(PLAYBACK_STATE.PLAYING, State(music));
            Assert.Equal(PLAYBACK_STATE.PLAYING, State(effect));
            Assert.True(m_manager.isMusicPlaying);

            m_manager.StopAllEvents(STOP_MODE.ALLOWFADEOUT);
            m_manager.Update(0.016f);
            Assert.Equal(PLAYBACK_STATE.STOPPED, State(music));
            Assert.Equal(PLAYBACK_STATE.STOPPED, State(effect));
            Assert.False(m_manager.isMusicPlaying);
        }

        [Fact]
        public void MusicVolumeAndPause_ReachThePlayingMusic_NotTheEffects()
        {
            EventInstance music = m_manager.PlayEvent(MUSIC, null, false, true);
            EventInstance effect = m_manager.PlayEvent(EFFECT, false, false);

            m_manager.musicVolume = 0.25f;
            m_manager.PauseAllMusic();
            Assert.Equal(0.25f, Volume(music));
            Assert.True(Paused(music));
            Assert.Equal(1f, Volume(effect));
            Assert.False(Paused(effect));

            m_manager.ResumeAllMusic();
            Assert.False(Paused(music));
            Assert.Equal(0.25f, Volume(m_manager.PlayEvent(MUSIC, null, false, true)));
        }

        [Fact]
        public void PauseAllSFX_PausesTheEffectsPlayingNow_AndResumeLeavesTheGamesOwnPauses()
        {
            EventInstance playing = m_manager.PlayEvent(EFFECT);
            EventInstance pausedByGame = m_manager.PlayEvent(EFFECT);
            pausedByGame.setPaused(true);

            m_manager.PauseAllSFX();
            EventInstance playedAfter = m_manager.PlayEvent(EFFECT);
            Assert.True(m_manager.sfxPaused);
            Assert.True(Paused(playing));
            Assert.False(Paused(playedAfter));

            m_manager.ResumeAllSFX();
            Assert.False(m_manager.sfxPaused);
            Assert.False(Paused(playing));
            Assert.True(Paused(pausedByGame));
        }

        [Fact]
        public void GlobalPitch_ReachesTheEffects_NotTheMusic()
        {
            EventInstance music = m_manager.PlayEvent(MUSIC, null, false, true);
            EventInstance effect = m_manager.PlayEvent(EFFECT);

            m_manager.globalPitch = 0.5f;
            Assert.Equal(0.5f, Pitch(effect));
            Assert.Equal(0.5f, Pitch(m_manager.PlayEvent(EFFECT)));
            Assert.Equal(1f, Pitch(music));
        }

        [Fact]
        public void Reset_StopsTheEffectsAndRestoresPitchAndPlay_ButKeepsTheMusic()
        {
            EventInstance music = m_manager.PlayEvent(MUSIC, null, false, true);
            EventInstance effect = m_manager.PlayEvent(EFFECT);
            m_manager.globalPitch = 0.5f;
            m_manager.PauseAllSFX();

            m_manager.Reset(false);
            m_manager.Update(0.016f);
            Assert.Equal(PLAYBACK_STATE.STOPPED, State(effect));
            Assert.Equal(PLAYBACK_STATE.PLAYING, State(music));
            Assert.Equal(1f, m_manager.globalPitch);
            Assert.False(m_manager.sfxPaused);
        }

        [Fact]
        public void PlayEvent_FromASource_SoundsFromItsPlaceRelativeToTheListener()
        {
            using (Game game = new Game())
            using (GraphicsDeviceManager graphics = new GraphicsDeviceManager(game)) // disposed first: the device with it
            {
                ((IGraphicsDeviceManager)graphics).CreateDevice();
                Camera2D listener = new Camera2D(game.GraphicsDevice, 960, 540);
                Camera2D source = new Camera2D(game.GraphicsDevice, 960, 540);
                listener.Position = new Vector2(100, 100);
                source.Position = new Vector2(250, 25);
                m_manager.positionListener = listener;
                m_manager.listenerZDistance = 2;
                m_manager.listenerDistanceMultiplierMod = 1f / 75f;

                EventInstance following = m_manager.PlayEvent(EFFECT, source, true);
                EventInstance staying = m_manager.PlayEvent(EFFECT, source, false);
                AssertPosition(2, 1, 2, following);

                source.Position = new Vector2(100, 100);
                listener.Position = new Vector2(25, 100);
                m_manager.Update(0.016f);
                AssertPosition(1, 0, 2, following);
                AssertPosition(3, 1, 2, staying);
            }
        }

        private static void AssertPosition(float x, float y, float z, EventInstance instance)
        {
            ATTRIBUTES_3D attributes;
            instance.get3DAttributes(out attributes);
            Assert.Equal(x, attributes.position.x, 4);
            Assert.Equal(y, attributes.position.y, 4);
            Assert.Equal(z, attributes.position.z, 4);
        }

        [Fact]
        public void PlayEvent_ReturnsNull_WhenNoLoadedBankHoldsTheEvent()
        {
            FMODManager manager = new FMODManager(64);
            manager.LoadEngine(null, false);
            manager.LoadBank("Content/Audio/SFX/No Such Bank", true);
            Assert.Null(manager.PlayEvent(EFFECT));

            Assert.Null(m_manager.PlayEvent(""));
            m_manager.UnloadBank(m_bankPath);
            Assert.Null(m_manager.PlayEvent(EFFECT));
        }

        [Fact]
        public void AchievementHelper_UnlocksAnAchievement_ThatTheStatsReport()
        {
            Assert.True(SteamManager.Initialized);

            AchievementHelper.UnlockAchievement("achievement_boss_minotaur");

            bool achieved;
            Assert.True(SteamUserStats.GetAchievement("ACHIEVEMENT_BOSS_MINOTAUR", out achieved));
            Assert.True(achieved);
        }

        [Fact]
        public void StatsHelper_StoresALevelStart_OnceTheStatsItRequestedHaveArrived()
        {
            Assert.True(SteamManager.Initialized);
            StatsHelper.Update(0);
            SteamAPI.RunCallbacks();

            int before; // the stats live for the run: the game's tests may have started World 2's stages
            SteamUserStats.GetStat("W02_START", out before);
            StatsHelper.LevelStarted("W02");
            StatsHelper.Update(0);

            int starts;
            Assert.True(SteamUserStats.GetStat("W02_START", out starts));
            Assert.Equal(before + 1, starts);
        }
    }
}
