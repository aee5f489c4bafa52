// Stand-in for FMOD Studio's EventInstance (fmod_studio.cs): one playing of an event. It keeps its state (playback,
// pause, volume, pitch, parameters, 3D attributes); the system's update() moves STARTING to PLAYING and STOPPING to
// STOPPED, and destroys a released instance once it has stopped, after which every call reports an invalid handle.
using System.Collections.Generic;

namespace FMOD.Studio
{
    public class EventInstance
    {
        private bool m_isValid = true;
        private bool m_released;
        private PLAYBACK_STATE m_playbackState = PLAYBACK_STATE.STOPPED;
        private bool m_paused;
        private float m_volume = 1;
        private float m_pitch = 1;
        private Dictionary<string, float> m_parameterDict = new Dictionary<string, float>();
        private ATTRIBUTES_3D m_attributes;

        internal EventInstance()
        {
        }

        /// <summary>Advances the playback state as one system update does; false once the instance is destroyed.</summary>
        internal bool Update()
        {
            if (m_playbackState == PLAYBACK_STATE.STARTING)
                m_playbackState = PLAYBACK_STATE.PLAYING;
            else if (m_playbackState == PLAYBACK_STATE.STOPPING)
                m_playbackState = PLAYBACK_STATE.STOPPED;

            m_isValid = !(m_released && m_playbackState == PLAYBACK_STATE.STOPPED);
            return m_isValid;
        }

        private RESULT Result
        {
            get { return m_isValid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE; }
        }

        public RESULT start()
        {
            if (m_isValid)
                m_playbackState = PLAYBACK_STATE.STARTING;
            return Result;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (m_isValid && m_playbackState != PLAYBACK_STATE.STOPPED)
                m_playbackState = mode == STOP_MODE.IMMEDIATE ? PLAYBACK_STATE.STOPPED : PLAYBACK_STATE.STOPPING;
            return Result;
        }

        public RESULT release()
        {
            m_released = true;
            return Result;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = m_playbackState;
            return Result;
        }

        public RESULT setParameterValue(string name, float value)
        {
            if (m_isValid)
                m_parameterDict[name] = value;
            return Result;
        }

        public RESULT getParameterValue(string name, out float value)
        {
            if (!m_parameterDict.TryGetValue(name, out value))
                return m_isValid ? RESULT.ERR_EVENT_NOTFOUND : RESULT.ERR_INVALID_HANDLE;
            return Result;
        }

        public RESULT setPaused(bool paused)
        {
            if (m_isValid)
                m_paused = paused;
            return Result;
        }

        public RESULT getPaused(out bool paused)
        {
            paused = m_paused;
            return Result;
        }

        public RESULT setVolume(float volume)
        {
            if (m_isValid)
                m_volume = volume;
            return Result;
        }

        public RESULT getVolume(out float volume)
        {
            volume = m_volume;
            return Result;
        }

        public RESULT setPitch(float pitch)
        {
            if (m_isValid)
                m_pitch = pitch;
            return Result;
        }

        public RESULT getPitch(out float pitch)
        {
            pitch = m_pitch;
            return Result;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (m_isValid)
                m_attributes = attributes;
            return Result;
        }

        public RESULT get3DAttributes(out ATTRIBUTES_3D attributes)
        {
            attributes = m_attributes;
            return Result;
        }
    }
}
