// Stand-in for Unity's MonoBehaviour: the messages, coroutines and Invoke by name, run by PlayerLoop.
using System.Collections;
using System;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Awake the first time the object is active, then OnEnable if enabled.</summary>
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                PlayerLoop.behaviours.Add(this);
                Messages.Call(this, "Awake");
            }
            if (enabled && !destroyed && go.activeInHierarchy)
                Messages.Call(this, "OnEnable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // On an inactive or destroyed owner, the first Step quietly marks the coroutine done
            // and it is still returned; Unity logs an error and starts nothing.
            Coroutine co = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in PlayerLoop.coroutines)
                if (co.owner == this)
                    co.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invoke(this, methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invoke(this, methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            PlayerLoop.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine; it waits on what its routine yields.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        float resumeAt;
        int resumeFrame;
        object waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (waitingOn is WWW www)
                return www.isDone;
            if (waitingOn is Coroutine co)
                return co.done;
            return Time.frameCount >= resumeFrame && Time.time >= resumeAt;
        }

        internal void Step()
        {
            if (done)
                return;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            waitingOn = routine.Current;
            // Any other yield, WaitForEndOfFrame included, resumes on the next frame here; Unity
            // resumes WaitForEndOfFrame later in the same frame.
            resumeFrame = Time.frameCount + 1;
            resumeAt = 0f;
            if (waitingOn is WaitForSeconds wait)
                resumeAt = Time.time + wait.seconds;
        }
    }
}
