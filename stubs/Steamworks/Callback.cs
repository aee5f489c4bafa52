// Stand-in for Steamworks.NET's Callback<T>: a function that SteamAPI.RunCallbacks calls with each posted T.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public sealed class Callback<T>
    {
        private static List<Callback<T>> s_registeredList = new List<Callback<T>>();
        private Action<T> m_func;

        private Callback(Action<T> func)
        {
            m_func = func;
        }

        public static Callback<T> Create(Action<T> func)
        {
            Callback<T> callback = new Callback<T>(func);
            s_registeredList.Add(callback);
            return callback;
        }

        internal static void Dispatch(T result)
        {
            foreach (Callback<T> callback in s_registeredList.ToArray())
                callback.m_func(result);
        }
    }
}
