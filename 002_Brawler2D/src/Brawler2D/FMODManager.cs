using System;
using System.Collections.Generic;
using FMOD;
using FMOD.Studio;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// Plays the game's FMOD Studio events and keeps them in two groups: the music (what the callers play as music)
    /// and the sound effects (everything else). Each group's volume and pause reach its playing events; the global
    /// pitch reaches the sound effects. Events played from a source sound from its position, relative to the listener.
    /// </summary>
    public class FMODManager
    {
        private class PlayingEvent
        {
            public EventInstance instance;
            public IPositionalObj source;
            public bool followSource;
            public Vector2 position;
            public bool pausedByGroup;
        }

        private int m_maxChannels;
        private FMOD.Studio.System m_system;
        private Dictionary<string, Bank> m_bankDict = new Dictionary<string, Bank>();

        private List<PlayingEvent> m_musicGroup = new List<PlayingEvent>();
        private List<PlayingEvent> m_soundGroup = new List<PlayingEvent>();

        private float m_musicVolume = 1;
        private float m_sfxVolume = 1;
        private float m_globalPitch = 1;
        private bool m_sfxPaused;

        public Camera2D positionListener { get; set; }
        /// <summary>The listener's distance in front of the game's plane, in FMOD units.</summary>
        public float listenerZDistance { get; set; }
        /// <summary>FMOD units per pixel.</summary>
        public float listenerDistanceMultiplierMod { get; set; } = 1;

        public FMODManager(int maxChannels)
        {
            m_maxChannels = maxChannels;
        }

        #region Engine and banks

        public void LoadEngine(Camera2D camera, bool profiling)
        {
            Check(FMOD.Studio.System.create(out m_system), "create the FMOD Studio system");
            Check(m_system.initialize(m_maxChannels, profiling ? INITFLAGS.LIVEUPDATE : INITFLAGS.NORMAL), "initialize FMOD Studio");
            positionListener = camera;
        }

        /// <summary>Loads the bank file at bankPath (relative to the game's folder, without ".bank") once; at once if blocking.</summary>
        public void LoadBank(string bankPath, bool blocking)
        {
            if (m_bankDict.ContainsKey(bankPath))
                return;

            Bank bank;
            string fileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, bankPath + ".bank");
            if (Check(m_system.loadBankFile(fileName, blocking ? LOAD_BANK_FLAGS.NORMAL : LOAD_BANK_FLAGS.NONBLOCKING, out bank), "load the bank " + fileName))
                m_bankDict.Add(bankPath, bank);
        }

        public void UnloadBank(string bankPath)
        {
            Bank bank;
            if (m_bankDict.TryGetValue(bankPath, out bank))
            {
                bank.unload();
                m_bankDict.Remove(bankPath);
            }
        }

        /// <summary>Loads the samples of the music banks loaded so far (those in a Music folder), so that they start without delay.</summary>
        public void LoadMusicGroup()
        {
            LoadSampleData(true);
        }

        /// <summary>Loads the samples of the other banks loaded so far: the sound effects'.</summary>
        public void LoadSoundGroup()
        {
            LoadSampleData(false);
        }

        #endregion

        #region Playing and stopping

        /// <summary>The form the menus and snapshots use: no source, so followSource has nothing to follow.</summary>
        public EventInstance PlayEvent(string eventName, bool followSource, bool isMusic = false)
        {
            return PlayEvent(eventName, null, followSource, isMusic);
        }

        /// <summary>
        /// Starts an instance of the event: from the source's position if there is one (kept up with the source if
        /// followSource), as music or as a sound effect. Returns null if no loaded bank holds the event.
        /// </summary>
        public EventInstance PlayEvent(string eventName, IPositionalObj source = null, bool followSource = false, bool isMusic = false)
        {
            EventDescription description;
            EventInstance instance;
            if (!Check(m_system.getEvent(eventName, out description), "find the event " + eventName))
                return null;
            description.createInstance(out instance);

            PlayingEvent playingEvent = new PlayingEvent() { instance = instance, source = source, followSource = followSource };
            if (isMusic)
            {
                instance.setVolume(m_musicVolume);
                m_musicGroup.Add(playingEvent);
            }
            else
            {
                instance.setVolume(m_sfxVolume);
                instance.setPitch(m_globalPitch);
                m_soundGroup.Add(playingEvent);
            }

            if (source != null)
            {
                playingEvent.position = source.Position;
                Position3D(playingEvent);
            }

            instance.start();
            instance.release();
            return instance;
        }

        public void StopEvent(EventInstance instance, STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            if (instance != null)
                instance.stop(stopMode);
        }

        public void StopAllEvents(STOP_MODE stopMode)
        {
            foreach (PlayingEvent playingEvent in m_musicGroup)
                playingEvent.instance.stop(stopMode);
            foreach (PlayingEvent playingEvent in m_soundGroup)
                playingEvent.instance.stop(stopMode);
        }

        /// <summary>Stops every sound effect at once and gives them back their normal pitch and play; and the music too if stopMusic.</summary>
        public void Reset(bool stopMusic)
        {
            ResumeGroup(m_soundGroup);
            m_sfxPaused = false;
            globalPitch = 1;

            foreach (PlayingEvent playingEvent in m_soundGroup)
                playingEvent.instance.stop(STOP_MODE.IMMEDIATE);
            if (stopMusic)
            {
                foreach (PlayingEvent playingEvent in m_musicGroup)
                    playingEvent.instance.stop(STOP_MODE.IMMEDIATE);
            }
        }

        public bool isMusicPlaying
        {
            get { return m_musicGroup.Exists(playingEvent => IsPlaying(playingEvent.instance)); }
        }

        #endregion

        #region Volume, pitch and pause

        public float musicVolume
        {
            get { return m_musicVolume; }
            set
            {
                m_musicVolume = value;
                foreach (PlayingEvent playingEvent in m_musicGroup)
                    playingEvent.instance.setVolume(value);
            }
        }

        public float sfxVolume
        {
            get { return m_sfxVolume; }
            set
            {
                m_sfxVolume = value;
                foreach (PlayingEvent playingEvent in m_soundGroup)
                    playingEvent.instance.setVolume(value);
            }
        }

        /// <summary>The pitch of every sound effect (the sniper's slowed time lowers it).</summary>
        public float globalPitch
        {
            get { return m_globalPitch; }
            set
            {
                m_globalPitch = value;
                foreach (PlayingEvent playingEvent in m_soundGroup)
                    playingEvent.instance.setPitch(value);
            }
        }

        public bool sfxPaused
        {
            get { return m_sfxPaused; }
        }

        /// <summary>Pauses the sound effects playing now; those played afterwards (a dialogue's typing) play on.</summary>
        public void PauseAllSFX()
        {
            PauseGroup(m_soundGroup);
            m_sfxPaused = true;
        }

        public void ResumeAllSFX()
        {
            ResumeGroup(m_soundGroup);
            m_sfxPaused = false;
        }

        public void PauseAllMusic()
        {
            PauseGroup(m_musicGroup);
        }

        public void ResumeAllMusic()
        {
            ResumeGroup(m_musicGroup);
        }

        #endregion

        /// <summary>Moves the events to their sources' places relative to the listener, lets FMOD update, and forgets the events that have stopped.</summary>
        public void Update(float elapsedSeconds)
        {
            UpdateGroup(m_musicGroup);
            UpdateGroup(m_soundGroup);
            m_system.update();
            m_musicGroup.RemoveAll(playingEvent => IsStopped(playingEvent.instance));
            m_soundGroup.RemoveAll(playingEvent => IsStopped(playingEvent.instance));
        }

        #region Helpers

        private void LoadSampleData(bool musicBanks)
        {
            foreach (KeyValuePair<string, Bank> bank in m_bankDict)
            {
                if (bank.Key.Contains("/Music/") == musicBanks)
                    Check(bank.Value.loadSampleData(), "load the samples of " + bank.Key);
            }
        }

        private void UpdateGroup(List<PlayingEvent> group)
        {
            foreach (PlayingEvent playingEvent in group)
            {
                if (playingEvent.source == null)
                    continue;
                if (playingEvent.followSource)
                    playingEvent.position = playingEvent.source.Position;
                Position3D(playingEvent);
            }
        }

        /// <summary>The listener sits at FMOD's origin facing the game's plane, listenerZDistance in front of it; y points up.</summary>
        private void Position3D(PlayingEvent playingEvent)
        {
            Vector2 offset = (playingEvent.position - positionListener.Position) * listenerDistanceMultiplierMod;
            ATTRIBUTES_3D attributes = new ATTRIBUTES_3D();
            attributes.position = new VECTOR() { x = offset.X, y = -offset.Y, z = listenerZDistance };
            attributes.forward = new VECTOR() { z = 1 };
            attributes.up = new VECTOR() { y = 1 };
            playingEvent.instance.set3DAttributes(attributes);
        }

        private static void PauseGroup(List<PlayingEvent> group)
        {
            foreach (PlayingEvent playingEvent in group)
            {
                bool paused;
                playingEvent.instance.getPaused(out paused);
                if (!paused)
                {
                    playingEvent.instance.setPaused(true);
                    playingEvent.pausedByGroup = true;
                }
            }
        }

        private static void ResumeGroup(List<PlayingEvent> group)
        {
            foreach (PlayingEvent playingEvent in group)
            {
                if (playingEvent.pausedByGroup)
                {
                    playingEvent.instance.setPaused(false);
                    playingEvent.pausedByGroup = false;
                }
            }
        }

        private static bool IsPlaying(EventInstance instance)
        {
            PLAYBACK_STATE state;
            instance.getPlaybackState(out state);
            return state == PLAYBACK_STATE.PLAYING || state == PLAYBACK_STATE.STARTING;
        }

        private static bool IsStopped(EventInstance instance)
        {
            PLAYBACK_STATE state;
            return instance.getPlaybackState(out state) != RESULT.OK || state == PLAYBACK_STATE.STOPPED;
        }

        private static bool Check(RESULT result, string action)
        {
            if (result != RESULT.OK)
                Console.WriteLine("FMOD could not " + action + ": " + result);
            return result == RESULT.OK;
        }

        #endregion
    }
}
