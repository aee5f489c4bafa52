using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace Tweener
{
    /// <summary>
    /// One tween made by Tween: after its delay, eases numeric members of its target (an object, or a Type for its
    /// static members) from their values at that moment, or moves X/Y along a quadratic Bézier path, then calls its
    /// end handlers once, in the order they were added.
    /// </summary>
    public class TweenObj
    {
        private const BindingFlags MEMBER_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance |
                                                  BindingFlags.Static | BindingFlags.DeclaredOnly;

        #region Private Attributes

        private object m_target;
        private float m_duration;
        private float m_delay;
        private float m_elapsedTime;
        private Easing m_easing;
        private bool m_relative;
        private bool m_hasStarted;
        private bool m_isActive;
        private bool m_isPaused;
        private string m_id;

        private List<MemberInfo> m_members = new List<MemberInfo>();
        private List<float> m_startValues = new List<float>();
        // The values given (To: end values, By: changes) until the tween starts, then the changes.
        private List<float> m_changes = new List<float>();

        private bool m_isBezier;
        private bool m_orientToPath;
        private Vector2 m_control;

        private List<Action> m_endHandlers = new List<Action>();

        #endregion Private Attributes

        #region Public Properties

        public string ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        internal object Target
        {
            get { return m_target; }
        }

        internal bool IsActive
        {
            get { return m_isActive; }
        }

        internal bool IsPaused
        {
            get { return m_isPaused; }
            set { m_isPaused = value; }
        }

        private object Instance
        {
            get { return m_target is Type ? null : m_target; }
        }

        #endregion Public Properties

        #region Setup

        internal void Initialize(object target, float duration, Easing easing, bool relative)
        {
            m_target = target;
            m_duration = duration;
            m_easing = easing;
            m_relative = relative;
            m_delay = 0;
            m_elapsedTime = 0;
            m_hasStarted = false;
            m_isActive = true;
            m_isPaused = false;
            m_isBezier = false;
            m_orientToPath = false;
            m_id = null;
            m_members.Clear();
            m_startValues.Clear();
            m_changes.Clear();
            m_endHandlers.Clear();
        }

        /// <summary>
        /// Reads name/value pairs: "delay" sets the seconds before the tween starts, any other name is a member to tween.
        /// </summary>
        internal void AddProperties(object[] properties)
        {
            for (int i = 0; i < properties.Length; i += 2)
            {
                string name = (string)properties[i];
                float value = Convert.ToSingle(properties[i + 1]);
                if (name == "delay")
                    m_delay = value;
                else
                    AddMember(name, value);
            }
        }

        /// <summary>
        /// Reads an optional "delay", value pair, then the control point and the end point of the path.
        /// </summary>
        internal void SetBezierPath(bool orientToPath, object[] points)
        {
            int index = 0;
            if (points[0] as string == "delay")
            {
                m_delay = Convert.ToSingle(points[1]);
                index = 2;
            }
            m_isBezier = true;
            m_orientToPath = orientToPath;
            m_control = (Vector2)points[index];
            Vector2 end = (Vector2)points[index + 1];
            AddMember("X", end.X);
            AddMember("Y", end.Y);
        }

        internal void AddEndHandler(object target, string methodName, object[] args)
        {
            m_endHandlers.Add(() => Invoke(target, methodName, args));
        }

        private void AddMember(string name, float value)
        {
            m_members.Add(FindMember(name));
            m_changes.Add(value);
        }

        #endregion Setup

        #region Update

        public void PauseTween()
        {
            m_isPaused = true;
        }

        internal void Update(float elapsedSeconds)
        {
            if (!m_isActive || m_isPaused)
                return;

            m_elapsedTime += elapsedSeconds;
            if (m_elapsedTime < m_delay)
                return;

            if (!m_hasStarted)
                Start();
            float time = Math.Min(m_elapsedTime - m_delay, m_duration);
            Apply(time);
            if (time >= m_duration)
                End();
        }

        /// <summary>
        /// Stops the tween; with jumpToEnd its members take their end values and its end handlers run.
        /// </summary>
        internal void Stop(bool jumpToEnd)
        {
            if (jumpToEnd)
            {
                if (!m_hasStarted)
                    Start();
                Apply(m_duration);
                End();
            }
            else
                m_isActive = false;
        }

        private void Start()
        {
            m_hasStarted = true;
            for (int i = 0; i < m_members.Count; i++)
            {
                float start = GetValue(m_members[i]);
                m_startValues.Add(start);
                if (!m_relative)
                    m_changes[i] -= start;
            }
            if (m_isBezier && m_relative)
                m_control += new Vector2(m_startValues[0], m_startValues[1]);
        }

        private void Apply(float time)
        {
            float t = m_duration > 0 ? time / m_duration : 1;
            for (int i = 0; i < m_members.Count; i++)
            {
                float start = m_startValues[i];
                float change = m_changes[i];
                float value;
                if (m_isBezier)
                    value = (1 - t) * (1 - t) * start + 2 * (1 - t) * t * (i == 0 ? m_control.X : m_control.Y) + t * t * (start + change);
                else if (time >= m_duration)
                    value = start + change;
                else
                    value = m_easing(time, start, change, m_duration);
                SetValue(m_members[i], value);
            }

            if (m_orientToPath)
            {
                Vector2 start = new Vector2(m_startValues[0], m_startValues[1]);
                Vector2 end = start + new Vector2(m_changes[0], m_changes[1]);
                Vector2 heading = (1 - t) * (m_control - start) + t * (end - m_control);
                SetValue(FindMember("Rotation"), MathHelper.ToDegrees((float)Math.Atan2(heading.Y, heading.X)));
            }
        }

        private void End()
        {
            m_isActive = false;
            foreach (Action handler in m_endHandlers)
                handler();
        }

        #endregion Update

        #region Reflection

        private MemberInfo FindMember(string name)
        {
            Type type = m_target as Type ?? m_target.GetType();
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo member = (MemberInfo)t.GetProperty(name, MEMBER_FLAGS) ?? t.GetField(name, MEMBER_FLAGS);
                if (member != null)
                    return member;
            }
            throw new MissingMemberException(type.FullName, name);
        }

        private float GetValue(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;
            return Convert.ToSingle(property != null ? property.GetValue(Instance) : ((FieldInfo)member).GetValue(Instance));
        }

        private void SetValue(MemberInfo member, float value)
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
                property.SetValue(Instance, Convert.ChangeType(value, property.PropertyType));
            else
                ((FieldInfo)member).SetValue(Instance, Convert.ChangeType(value, ((FieldInfo)member).FieldType));
        }

        /// <summary>
        /// Calls the method of that name (on a Type: a static one) whose parameters fit the arguments, declared on the
        /// target's type or any base type, private ones included; omitted optional parameters take their defaults.
        /// </summary>
        private static void Invoke(object target, string methodName, object[] args)
        {
            List<MethodBase> methods = new List<MethodBase>();
            for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(MEMBER_FLAGS))
                {
                    if (method.Name == methodName)
                        methods.Add(method);
                }
            }
            object state;
            MethodBase bound = Type.DefaultBinder.BindToMethod(MEMBER_FLAGS | BindingFlags.OptionalParamBinding, methods.ToArray(),
                                                               ref args, null, null, null, out state);
            bound.Invoke(target is Type ? null : target, args);
        }

        #endregion Reflection
    }
}
