/*
 * Calls a named method on a target object by reflection when a DisplayObj's current frame moves
 * onto one of a chosen set of frame numbers. The constructor resolves the method once from the
 * arguments. After that, each Update only compares frames and may invoke it. Update reads the
 * source every tick, so it needs a non-null source and must not run after Dispose, which drops
 * every reference.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SpriteSystem2;
using InputSystem2;
using JalmeVik;

namespace Brawler2D
{
    public class FrameFunction : IDisposableObj
    {
        #region Fields

        private int[] m_frameArray;
        private int m_currentFrame;
        private DisplayObj m_source;

        private MethodInfo m_methodInfo;
        private Object m_methodObject;
        private Object[] m_args;
        private String m_functionName;
        private Type m_objectType;

        private bool m_isDisposed;

        public DisplayObj source { get { return m_source; } set { m_source = value; } }

        public bool IsDisposed { get { return m_isDisposed; } }

        #endregion
        public FrameFunction(DisplayObj source, int[] frameArray, Object methodObject, String functionName, params Object[] args)
        {
            // Copies the frames so later changes to the caller's array do not change which frames
            // trigger the call.
            m_frameArray = frameArray.ToArray();
            m_source = source;

            if (methodObject == null)
            {
                throw new Exception("methodObject cannot be null");
            }

            // Builds the signature for GetMethod. An argument that is itself a Type names that
            // parameter's type and is then passed as null, which lets a caller target an overload
            // with a null argument. Any other argument supplies its runtime type.
            Type[] types = new Type[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type type = args[i] as Type;
                if (type != null)
                {
                    types[i] = type;
                    args[i] = null;
                }
                else
                {
                    types[i] = args[i].GetType();
                }
            }

            // Resolving here means a name or signature mismatch throws at construction rather than
            // on the first matching frame.
            m_methodInfo = methodObject.GetType().GetMethod(functionName, types);
            if (m_methodInfo == null)
            {
                throw new Exception("Function " + functionName + " not found in class " + methodObject.GetType().ToString());
            }
            m_methodObject = methodObject;

            // Keeps a copy of the arguments, with Type entries already nulled, and reuses it for
            // every invocation.
            m_args = args.ToArray();
            m_functionName = functionName;
        }

        public void Update(float elapsedSeconds)
        {
            bool frameInArray = false;
            int currentDisplayFrame = m_source.CurrentFrame;
            foreach (int frame in m_frameArray)
            {
                if (currentDisplayFrame == frame)
                {
                    frameInArray = true;
                }

                // m_currentFrame holds the frame last fired on, so the call runs once per change
                // onto a listed frame. With frames {3,5}: going 2→3 invokes, staying on 3 does
                // not, 3→4 resets, and 4→5 invokes.
                if (currentDisplayFrame != m_currentFrame)
                {
                    if (frameInArray)
                    {
                        m_currentFrame = currentDisplayFrame;
                        m_methodInfo.Invoke(m_methodObject, m_args);
                    }
                }
            }

            // Resetting once the frame leaves the list lets the call fire again when a listed
            // frame is next reached, as on a looping animation.
            if (!frameInArray)
            {
                m_currentFrame = 0;
            }
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!IsDisposed)
            {
                m_methodInfo = null;
                m_methodObject = null;
                if (m_args != null)
                {
                    Array.Clear(m_args, 0, m_args.Length);
                    m_args = null;
                }
                m_objectType = null;
                m_source = null;

                Array.Clear(m_frameArray, 0, m_frameArray.Length);
                m_frameArray = null;

                m_isDisposed = true;
            }
        }
    }
}
