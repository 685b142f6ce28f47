// Stand-in for the Unity engine's player loop, not the engine's code: the host hands it a scene
// builder and calls Frame; lifecycle methods, invokes and coroutines are called by name, as the
// engine calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait;
        }
        static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        static Action<int> builder;
        static float clock;
        internal static int pendingScene = -1;

        /// <summary>
        /// Starts the game afresh: every object goes, kept ones too, and scene 0 is built.
        /// </summary>
        public static void Start(Action<int> sceneBuilder)
        {
            GameObject.all.ForEach(g => g.kept = false);
            invokes.Clear();
            coroutines.Clear();
            Physics.contacts.Clear();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Time.timeScale = 1;
            clock = 0;
            builder = sceneBuilder;
            Load(0);
        }
        static void Load(int index)
        {
            foreach (GameObject g in GameObject.all.ToList())
            {
                if (!g.kept && g.transform.parent == null)
                {
                    Object.Forget(g);
                }
            }
            int first = GameObject.all.Count;
            builder(index);
            Awake(first);
        }
        /// <summary>
        /// Awakes the active objects made since index first of the object list.
        /// </summary>
        internal static void Awake(int first)
        {
            foreach (GameObject g in GameObject.all.GetRange(first, GameObject.all.Count - first))
            {
                foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy)
                    {
                        Call(behaviour, "Awake");
                    }
                }
            }
        }
        /// <summary>
        /// One frame of 0.02 s: Start, FixedUpdate and physics (not while paused), Update, due
        /// invokes and coroutines, LateUpdate, then a pending scene load.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            foreach (MonoBehaviour behaviour in GameObject.Active<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            clock += Time.deltaTime;
            foreach (Invocation call in invokes.Where(c => c.due <= clock).ToList())
            {
                bool gone = call.target.gameObject.destroyed;
                if (call.repeat < 0 || gone)
                {
                    invokes.Remove(call);
                }
                call.due += call.repeat;
                if (!gone)
                {
                    Call(call.target, call.method);
                }
            }
            foreach (Routine routine in coroutines.ToList())
            {
                if (routine.owner.gameObject.destroyed)
                {
                    coroutines.Remove(routine);
                }
                else if ((routine.wait -= Time.deltaTime) <= 0)
                {
                    Resume(routine);
                }
            }
            Each("LateUpdate");
            Input.buttonDown = false;
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }
        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in GameObject.Active<MonoBehaviour>())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method);
                }
            }
        }
        internal static void Invoke(MonoBehaviour target, string method, float time, float repeat) => invokes.Add(new Invocation { target = target, method = method, due = clock + time, repeat = repeat });
        /// <summary>
        /// Runs the coroutine to its next yield; a WaitForSeconds waits that much scaled time, any
        /// other yield one frame.
        /// </summary>
        internal static void Resume(Routine routine)
        {
            coroutines.Remove(routine);
            if (routine.routine.MoveNext())
            {
                routine.wait = (routine.routine.Current as WaitForSeconds)?.seconds ?? 0;
                coroutines.Add(routine);
            }
        }
        internal static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : args, null);
        }
    }
}
