// Stand-in for the Unity engine's own part that runs the scripts: Awake, Start and Update, frames
// and scaled time, coroutines, Invoke, Destroy, collisions and scene loads. Not Unity's code: the
// example program calls Step where Unity would run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static List<GameObject> dying = new List<GameObject>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static int? loaded;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public Action call;
            public float wait;
            public bool done;
        }

        /// <summary>Keeps an object out of the scene: not found, not updated, only copied.</summary>
        public static void Prefab(GameObject go) => go.prefab = true;

        /// <summary>The scene index that a script loaded since the last call, if any.</summary>
        public static int? TakeLoad()
        {
            var scene = loaded;
            loaded = null;
            return scene;
        }

        /// <summary>One frame of the given length in seconds.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            // Waits started in this frame count from the next one, as in Unity.
            var waiting = routines.ToList();
            foreach (var mb in Scripts())
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (var mb in Scripts())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            Collide();
            foreach (var r in waiting)
            {
                if (r.done) continue;
                if (r.owner != null && (r.owner.gameObject.destroyed || r.routine != null && !r.owner.gameObject.activeInHierarchy))
                    r.done = true;
                else if ((r.wait -= Time.deltaTime) <= 0) Resume(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (var g in dying) Remove(g);
            dying.Clear();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake for the scripts of an object and its children that are active and not yet awake.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Calls a script's message method, public or private; as in Unity, an exception is logged and play goes on.</summary>
        internal static void Send(MonoBehaviour mb, string method, params object[] args)
        {
            var m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Resume(r);
            return new Coroutine();
        }

        /// <summary>Calls back after the given scaled time.</summary>
        internal static void Later(MonoBehaviour owner, float seconds, Action call) =>
            routines.Add(new Routine { owner = owner, call = call, wait = seconds });

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (var r in routines)
                if (r.owner == owner && r.routine != null) r.done = true;
        }

        static void Resume(Routine r)
        {
            if (r.call != null)
            {
                r.done = true;
                r.call();
                return;
            }
            try
            {
                if (!r.routine.MoveNext()) r.done = true;
                else r.wait = r.routine.Current is WaitForSeconds w ? w.seconds : 0;
            }
            catch (Exception e)
            {
                r.done = true;
                Console.Error.WriteLine(e);
            }
        }

        /// <summary>The object goes at the end of the frame.</summary>
        internal static void Destroy(GameObject go)
        {
            if (go != null) dying.Add(go);
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.active = original.active;
            copy.transform.CopyPlace(original.transform, parent);
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var clone = c.Clone();
                copy.Attach(clone);
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Clears the scene's objects and records the scene's index; statics and PlayerPrefs stay.</summary>
        internal static void Load(int scene)
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var r in routines) r.done = true;
            objects = new List<GameObject>();
            routines = new List<Routine>();
            dying.Clear();
            touching.Clear();
            Application.loadedLevel = scene;
            loaded = scene;
        }

        /// <summary>OnCollisionEnter to both sides when a box with a Rigidbody first overlaps another.</summary>
        static void Collide()
        {
            var boxes = Physics.Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (a.gameObject == b.gameObject || !a.Overlaps(b) ||
                        a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnCollisionEnter", new Collision(b));
                    foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnCollisionEnter", new Collision(a));
                }
            touching = now;
        }
    }
}
