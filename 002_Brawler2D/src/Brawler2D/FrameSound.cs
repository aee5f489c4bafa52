/*
 * Plays a sound event once each time a DisplayObj's animation reaches one of a set of frames, and
 * can set one event parameter. Update is called each tick and compares the source's CurrentFrame
 * with the listed frames and with the last frame that fired, so the sound does not repeat while
 * the animation holds on a frame. After Dispose the source is null, so Update must not be called
 * again.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class FrameSound:IDisposableObj
    {
        private int[] m_frameArray;

        private DisplayObj m_source;
        public DisplayObj source { get { return m_source; } set { m_source = value; } }

        private bool m_followSource;
        public bool followSource { get { return m_followSource; } set { m_followSource = value; } }

        private String m_eventName;
        public String eventName { get { return m_eventName; } set { m_eventName = value; } }

        /// <summary>
        /// Holds the last listed frame that fired, or 0 once the source has left all listed frames.
        /// Example with frames {3, 7}: if CurrentFrame runs 2, 3, 3, 4, 7, the sound plays at the
        /// first 3, is skipped at the second 3, resets at 4 and plays again at 7.
        /// </summary>
        private int m_currentFrame = 0;
        
        private String m_parameterName;
        private Single m_value;

        public FrameSound(DisplayObj source, int frame, String eventName, Boolean followSource = false)
        {
            m_source = source;
            m_frameArray = new int[] { frame };
            m_eventName = eventName;
            m_followSource = followSource;
        }

        public FrameSound(DisplayObj source, int[] frameArray, String eventName, Boolean followSource = false)
        {
            m_source = source;
            // The array is copied, so later edits to the caller's array do not change the trigger
            // frames. An empty array means nothing ever plays.
            m_frameArray = frameArray.ToArray();
            m_eventName = eventName;
            m_followSource = followSource;
        }

        /// <summary>
        /// Only one parameter is kept, and a later call replaces it. Once a name is set, each play
        /// sets this value on the event instance that PlayEvent returns.
        /// </summary>
        public void SetParameter(String parameterName, Single value)
        {
            m_parameterName = parameterName;
            m_value = value;
        }

        public void Update(float elapsedSeconds)
        {
            bool frameIsValid = false;
            int currentFrame = m_source.CurrentFrame;
            foreach (int frame in m_frameArray)
            {
                if (currentFrame == frame)
                {
                    frameIsValid = true;
                }

                // Once a match has set m_currentFrame, the later iterations see the two values as
                // equal, so at most one play happens per Update.
                if (currentFrame != m_currentFrame)
                {
                    if (frameIsValid == true)
                    {
                        m_currentFrame = currentFrame;

                        if (m_parameterName != null)
                        {
                            GameController.soundManager.PlayEvent(m_eventName, m_source, m_followSource).setParameterValue(m_parameterName, m_value);
                        }
                        else
                        {
                            //Player sound should just call GameController.soundmanager.PlayEvent methods directly since they have special parameters. This will leave options open to add special paremeters to other frame sounds later.
                            GameController.soundManager.PlayEvent(m_eventName, m_source, m_followSource);
                        }
                    }
                }
            }
            if (frameIsValid == false)
            {
                m_currentFrame = 0;
            }
        }


        private bool m_isDisposed = false;
        public bool IsDisposed { get { return m_isDisposed; } }
        public void Dispose()
        {
            if (IsDisposed == false)
            {
                m_source = null;

                if (m_frameArray != null)
                {
                    Array.Clear(m_frameArray, 0, m_frameArray.Length);
                }
                m_frameArray = null;

                m_isDisposed = true;
            }
        }
    }
}
