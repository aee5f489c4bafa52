using System;
using System.Collections.Generic;

namespace Tweener
{
    /// <summary>
    /// Tweens members of any object by name (a Type as target: its static members), calls methods by name after a
    /// delay, and stops or pauses them by target. A tween belongs to its target; Update advances every tween.
    /// Name/value pairs: "delay", seconds before starting; any other name, a member and its end value (To) or change (By).
    /// </summary>
    public static class Tween
    {
        #region Private Attributes

        private static List<TweenObj> m_tweenList = new List<TweenObj>();
        private static Stack<TweenObj> m_pool = new Stack<TweenObj>();
        private static TweenObj m_lastTween;

        #endregion Private Attributes

        #region Initialize and Update

        public static void Initialize(int poolSize)
        {
            for (int i = 0; i < poolSize; i++)
                m_pool.Push(new TweenObj());
        }

        public static void Update(float elapsedSeconds)
        {
            // Tweens made by end handlers during this loop start next update.
            int count = m_tweenList.Count;
            for (int i = 0; i < count; i++)
                m_tweenList[i].Update(elapsedSeconds);

            int kept = 0;
            for (int i = 0; i < m_tweenList.Count; i++)
            {
                TweenObj tween = m_tweenList[i];
                if (tween.IsActive)
                    m_tweenList[kept++] = tween;
                else
                    m_pool.Push(tween);
            }
            m_tweenList.RemoveRange(kept, m_tweenList.Count - kept);
        }

        public static float EaseNone(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }

        #endregion Initialize and Update

        #region Creating Tweens

        public static TweenObj To(object target, float duration, Easing easing, params object[] properties)
        {
            TweenObj tween = Create(target, duration, easing, false);
            tween.AddProperties(properties);
            return tween;
        }

        public static TweenObj By(object target, float duration, Easing easing, params object[] properties)
        {
            TweenObj tween = Create(target, duration, easing, true);
            tween.AddProperties(properties);
            return tween;
        }

        /// <summary>
        /// Moves X and Y on a quadratic Bézier path from where they are to the end point: points are ["delay", seconds,]
        /// control point, end point (Vector2s). With orientToPath, Rotation follows the path's heading in degrees.
        /// </summary>
        public static TweenObj BezierTo(object target, float duration, bool orientToPath, params object[] points)
        {
            TweenObj tween = Create(target, duration, EaseNone, false);
            tween.SetBezierPath(orientToPath, points);
            return tween;
        }

        /// <summary>
        /// As BezierTo, with the control and end points relative to the start position.
        /// </summary>
        public static TweenObj BezierBy(object target, float duration, bool orientToPath, params object[] points)
        {
            TweenObj tween = Create(target, duration, EaseNone, true);
            tween.SetBezierPath(orientToPath, points);
            return tween;
        }

        public static TweenObj RunFunction(float delay, object target, string methodName, params object[] args)
        {
            TweenObj tween = Create(target, 0, EaseNone, false);
            tween.AddProperties(new object[] { "delay", delay });
            tween.AddEndHandler(target, methodName, args);
            return tween;
        }

        public static TweenObj RunFunction_Type(float delay, Type type, string methodName, params object[] args)
        {
            return RunFunction(delay, type, methodName, args);
        }

        /// <summary>
        /// The handler runs when the last tween made ends, after the ones it has already; if that one has already stopped
        /// or ended, on the next update.
        /// </summary>
        public static void AddEndHandlerToLastTween(object target, string methodName, params object[] args)
        {
            if (m_lastTween.IsActive)
                m_lastTween.AddEndHandler(target, methodName, args);
            else
                RunFunction(0, target, methodName, args);
        }

        public static void AddEndHandlerToLastTween_Type(Type type, string methodName, params object[] args)
        {
            AddEndHandlerToLastTween(type, methodName, args);
        }

        private static TweenObj Create(object target, float duration, Easing easing, bool relative)
        {
            TweenObj tween = m_pool.Count > 0 ? m_pool.Pop() : new TweenObj();
            tween.Initialize(target, duration, easing, relative);
            m_tweenList.Add(tween);
            m_lastTween = tween;
            return tween;
        }

        #endregion Creating Tweens

        #region Stop, Pause, Resume

        /// <summary>
        /// Stops every tween; with jumpToEnd each takes its end values and runs its end handlers.
        /// </summary>
        public static void StopAll(bool jumpToEnd)
        {
            Stop(tween => true, jumpToEnd);
        }

        public static void StopAllContaining(object target, bool jumpToEnd)
        {
            Stop(tween => tween.Target == target, jumpToEnd);
        }

        public static void StopAllContaining(object target, string id, bool jumpToEnd = false)
        {
            Stop(tween => tween.Target == target && tween.ID == id, jumpToEnd);
        }

        public static void StopAllContaining_Type(Type type, string id, bool jumpToEnd = false)
        {
            StopAllContaining(type, id, jumpToEnd);
        }

        public static void StopAllContainingDifferentID(object target, string id, bool jumpToEnd)
        {
            Stop(tween => tween.Target == target && tween.ID != id, jumpToEnd);
        }

        /// <summary>
        /// Pauses the tweens there are now; tweens made afterwards run.
        /// </summary>
        public static void PauseAll()
        {
            SetPaused(tween => true, true);
        }

        public static void ResumeAll()
        {
            SetPaused(tween => true, false);
        }

        public static void PauseAllContaining(object target)
        {
            SetPaused(tween => tween.Target == target, true);
        }

        public static void ResumeAllContaining(object target)
        {
            SetPaused(tween => tween.Target == target, false);
        }

        private static void Stop(Predicate<TweenObj> match, bool jumpToEnd)
        {
            // End handlers may make or stop tweens: only the ones there are now are looked at.
            int count = m_tweenList.Count;
            for (int i = 0; i < count; i++)
            {
                if (m_tweenList[i].IsActive && match(m_tweenList[i]))
                    m_tweenList[i].Stop(jumpToEnd);
            }
        }

        private static void SetPaused(Predicate<TweenObj> match, bool paused)
        {
            foreach (TweenObj tween in m_tweenList)
            {
                if (match(tween))
                    tween.IsPaused = paused;
            }
        }

        #endregion Stop, Pause, Resume
    }
}
