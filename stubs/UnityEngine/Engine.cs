// Stand-in for the Unity engine: the player loop. Engine is the host's side of it (run frames, quit,
// clear the scene); Time and WaitForSeconds are what the scripts see of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Each frame: Start for the behaviours not started yet, Update for the started ones, then the coroutines.
        public static void Frames(int count)
        {
            for (int f = 0; f < count; f++)
            {
                Time.time += Time.deltaTime;
                foreach (var b in Live())
                    if (!b.started && b)
                    {
                        b.started = true;
                        Awake(b);
                        Send(b, "Start");
                    }
                foreach (var b in Live())
                    if (b.started && b)
                        Send(b, "Update");
                foreach (var r in routines.ToList())
                    if (r.owner && r.owner.gameObject.activeInHierarchy && Time.time >= r.resumeAt)
                        Step(r);
            }
        }

        public static void Quit()
        {
            foreach (var b in Live())
                Send(b, "OnApplicationQuit");
        }

        // Destroys every object: a new scene starts from nothing.
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList())
                if (g)
                    g.DestroyTree();
            routines.Clear();
            Time.time = 0;
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken)
                return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
                routines.Remove(r);
            else
                r.resumeAt = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
        }

        static List<MonoBehaviour> Live()
        {
            return GameObject.Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        static void Send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s in this stub, unlike Unity, where it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
