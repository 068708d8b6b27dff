// Stand-in for Unity's Behaviour, MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m && m.awake && go.activeInHierarchy)
                {
                    if (value) m.Wake();
                    else m.Disable(false);
                }
            }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    /// <summary>
    /// Only these messages are ever sent in this stub, so methods such as FixedUpdate or
    /// OnCollisionEnter2D never run, unlike in Unity.
    /// </summary>
    internal enum Msg { Awake, Start, Update, LateUpdate, OnDestroy, OnEnable, OnDisable, OnApplicationFocus, OnTriggerEnter2D, OnTriggerExit2D }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started, onEnabled;
        internal List<Coroutine> cos = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            cos.Add(c);
            c.Step();
            return c;
        }

        internal void Wake()
        {
            if (destroyed) return;
            if (!awake)
            {
                awake = true;
                EngineHost.behaviours.Add(this);
                Send(Msg.Awake);
            }
            if (on && !onEnabled && !destroyed && go.activeInHierarchy)
            {
                onEnabled = true;
                Send(Msg.OnEnable);
            }
        }
        internal void Disable(bool stopCoroutines)
        {
            if (stopCoroutines)
            {
                foreach (Coroutine c in cos) c.done = true;
                cos.Clear();
            }
            if (!onEnabled) return;
            onEnabled = false;
            Send(Msg.OnDisable);
        }

        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();
        static readonly string[] names = Enum.GetNames(typeof(Msg));

        // Unity messages: found by name at any access level, the most derived declaration first; an exception is printed.
        internal void Send(Msg msg, object arg = null)
        {
            Type type = GetType();
            if (!messages.TryGetValue(type, out MethodInfo[] a))
            {
                a = new MethodInfo[names.Length];
                for (int i = 0; i < a.Length; i++)
                    for (Type t = type; a[i] == null && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (mi.Name == names[i] && mi.GetParameters().Length == (i >= (int)Msg.OnApplicationFocus ? 1 : 0)) a[i] = mi;
                messages[type] = a;
            }
            MethodInfo m = a[(int)msg];
            if (m == null) return;
            try
            {
                object r = m.Invoke(this, msg >= Msg.OnApplicationFocus ? new[] { arg } : null);
                // Any message that returns an IEnumerator is run as a coroutine in this stub,
                // Awake and Update included. Unity runs only Start and some event messages that
                // way.
                if (r is IEnumerator e && go.activeInHierarchy) StartCoroutine(e);
            }
            catch (Exception e)
            {
                EngineHost.Report(e);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal object wait;
        internal int frame;
        internal float until;
        internal Coroutine waiter;

        internal void Step()
        {
            while (!done)
            {
                if (owner.destroyed || !owner.go.activeInHierarchy)
                {
                    End();
                    return;
                }
                IEnumerator it = stack.Peek();
                bool more;
                try
                {
                    more = it.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.Report(e);
                    End();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) End();
                    continue;
                }
                object y = it.Current;
                if (y is IEnumerator inner)
                {
                    stack.Push(inner);
                    continue;
                }
                if (y is Coroutine c)
                {
                    if (c.done) continue;
                    c.waiter = this;
                    return;
                }
                wait = y;
                frame = Time.frameCount + 1;
                if (y is WaitForEndOfFrame) EngineHost.endOfFrame.Add(this);
                else
                {
                    if (y is WaitForSeconds s) until = Time.time + s.seconds;
                    EngineHost.waiting.Add(this);
                }
                return;
            }
        }
        internal bool Ready => Time.frameCount >= frame && (wait is WaitForSeconds ? Time.time >= until - 1e-5f
            : wait is CustomYieldInstruction w ? !w.keepWaiting : !(wait is AsyncOperation op) || op.isDone);
        void End()
        {
            done = true;
            owner.cos.Remove(this);
            Coroutine w = waiter;
            waiter = null;
            if (w != null && !w.done) w.Step();
        }
    }
}
