// Stand-in for Unity's player loop: the example and the tests run frames with it. Time moves by a fixed step per frame.
using System.Collections.Generic;
using System.Linq;
using System;
namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<(float at, Action action)> scheduled = new List<(float, Action)>();

        internal sealed class Invoke
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public float at;
            public readonly float repeat;

            public Invoke(MonoBehaviour owner, string method, float at, float repeat)
            {
                this.owner = owner;
                this.method = method;
                this.at = at;
                this.repeat = repeat;
            }
        }

        internal static void Schedule(float delay, Action action)
        {
            scheduled.Add((Time.time + delay, action));
        }

        /// <summary>Runs one frame: Start for new behaviours, Update, Invokes, coroutines; then time moves on.</summary>
        public static void RunFrame()
        {
            behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Messages.Call(b, "Start");
                }
            }
            // Only Start and Update are sent to behaviours; unlike Unity's loop, no FixedUpdate or
            // LateUpdate is called in any frame.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                    Messages.Call(b, "Update");
            foreach (Invoke i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i))
                    continue;
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.repeat > 0f)
                    i.at += i.repeat;
                else
                    invokes.Remove(i);
                Messages.Call(i.owner, i.method);
            }
            foreach ((float at, Action action) s in scheduled.ToArray())
            {
                if (s.at <= Time.time)
                {
                    scheduled.Remove(s);
                    s.action();
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.Ready())
                    co.Step();
            coroutines.RemoveAll(co => co.done);
            Time.Advance();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
                RunFrame();
        }

        /// <summary>Runs frames until the given seconds of game time have passed.</summary>
        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
                RunFrame();
        }
    }

    public static class Time
    {
        public const float step = 1f / 30f;
        static int frames;

        public static int frameCount { get { return frames; } }
        /// <summary>
        /// Game time is the frame count times a fixed 1/30 s step, so frame 30 reads about 1 s
        /// whatever the wall clock says; Unity's Time.time follows real elapsed time and timeScale,
        /// and its deltaTime varies from frame to frame.
        /// </summary>
        public static float time { get { return (float)(frames * (double)step); } }
        public static float deltaTime { get { return step; } }

        internal static void Advance()
        {
            frames++;
        }
    }
}
