using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace JalmeVik
{
    /// <summary>
    /// Reads, writes and calls the members that logic actions name by string, on the target's type or any base type,
    /// private ones included. A name that the type does not have is the caller's error: it throws, naming both.
    /// </summary>
    internal static class LogicReflection
    {
        private const BindingFlags MEMBER_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance |
                                                  BindingFlags.Static | BindingFlags.DeclaredOnly;

        public static object GetValue(object target, string name)
        {
            MemberInfo member = FindMember(target, name, false);
            PropertyInfo property = member as PropertyInfo;
            return property != null ? property.GetValue(target) : ((FieldInfo)member).GetValue(target);
        }

        /// <summary>Sets the property or field, converting the value to its type (0 to a float, an int to an enum).</summary>
        public static void SetValue(object target, string name, object value)
        {
            MemberInfo member = FindMember(target, name, true);
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
                property.SetValue(target, ConvertTo(value, property.PropertyType));
            else
                ((FieldInfo)member).SetValue(target, ConvertTo(value, ((FieldInfo)member).FieldType));
        }

        /// <summary>Calls the method of that name whose parameters fit the arguments (omitted optional ones take their defaults).</summary>
        public static object Invoke(object target, string name, object[] args)
        {
            Type type = target.GetType();
            List<MethodBase> methods = new List<MethodBase>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(MEMBER_FLAGS))
                {
                    if (method.Name == name && !HasSameParameters(methods, method))
                        methods.Add(method);
                }
            }

            object[] callArgs = args ?? new object[0];
            MethodBase bound = null;
            if (methods.Count > 0)
            {
                try
                {
                    object state;
                    bound = Type.DefaultBinder.BindToMethod(MEMBER_FLAGS | BindingFlags.OptionalParamBinding, methods.ToArray(),
                                                            ref callArgs, null, null, null, out state);
                }
                catch (MissingMethodException)
                {
                }
            }
            if (bound == null)
                throw new MissingMethodException("No method " + type.FullName + "." + name + " takes the arguments (" + ArgumentTypes(callArgs) + ").");

            try
            {
                return bound.Invoke(target, callArgs);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static MemberInfo FindMember(object target, string name, bool toWrite)
        {
            Type type = target.GetType();
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, MEMBER_FLAGS);
                if (property != null && (toWrite ? property.CanWrite : property.CanRead))
                    return property;
                FieldInfo field = t.GetField(name, MEMBER_FLAGS);
                if (field != null)
                    return field;
            }
            throw new MissingMemberException(type.FullName, name);
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // An override found further down the hierarchy is already in the list under a more derived type.
        private static bool HasSameParameters(List<MethodBase> methods, MethodInfo method)
        {
            ParameterInfo[] parameters = method.GetParameters();
            foreach (MethodBase other in methods)
            {
                ParameterInfo[] otherParameters = other.GetParameters();
                if (otherParameters.Length != parameters.Length)
                    continue;
                bool same = true;
                for (int i = 0; i < parameters.Length && same; i++)
                    same = parameters[i].ParameterType == otherParameters[i].ParameterType;
                if (same)
                    return true;
            }
            return false;
        }

        private static string ArgumentTypes(object[] args)
        {
            string[] names = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
                names[i] = args[i] == null ? "null" : args[i].GetType().Name;
            return string.Join(", ", names);
        }
    }
}
