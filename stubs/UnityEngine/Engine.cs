// Stand-in of the Unity engine (not Unity's code): the scene, frames, coroutines and time. Engine is
// the stand-in's own entry: the Player and the tests call Step to run one frame and Reset for an
// empty scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine : Coroutine
        {
            public IEnumerator body;
            public MonoBehaviour owner;
            public float until;
            public int frame;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int frame;

        /// <summary>An empty scene at time 0 with no input; PlayerPrefs are kept.</summary>
        public static void Reset()
        {
            roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            routines.Clear();
            frame = 0;
            Input.Set(false);
            EventSystem.current = null;
        }

        /// <summary>
        /// One frame of 1/60 s: Start for the behaviours not started yet, the tap's click, Update for
        /// the behaviours active and started when the frame began, coroutines, then Destroy.
        /// </summary>
        public static void Step()
        {
            frame++;
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            var updating = behaviours.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy).ToList();
            var tapped = Input.pointerOver;
            if (Input.GetMouseButtonUp(0) && tapped && tapped.activeInHierarchy && tapped.GetComponent<Button>() != null)
                Guard(() => tapped.GetComponent<Button>().onClick.Invoke());
            foreach (var b in updating)
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner != null && (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until - 0.0001f) Advance(r);
            }
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj is GameObject go) DestroyTree(go, true);
                else if (obj is Component c && !c.destroyed && !(c is Transform)) DestroyComponent(c);
            }
        }

        static void DestroyTree(GameObject go, bool detach)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            if (detach) go.transform.SetParent(null, false);
            roots.Remove(go);
            foreach (var c in go.components.ToList()) DestroyComponent(c);
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject, false);
        }

        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour b && behaviours.Remove(b) && b.awoken) Call(b, "OnDestroy");
        }

        internal static Coroutine StartCoroutine(IEnumerator body, MonoBehaviour owner)
        {
            var r = new Routine { body = body, owner = owner };
            routines.Add(r);
            Advance(r);
            return r;
        }

        internal static void StopCoroutine(Coroutine routine) => routines.Remove((Routine)routine);

        /// <summary>Runs a coroutine that belongs to no object, for the DOTween replacement.</summary>
        public static void StartCoroutine(IEnumerator body) => StartCoroutine(body, null);

        static void Advance(Routine r)
        {
            r.frame = frame;
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more) routines.Remove(r);
            else r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static bool InScene(GameObject go) => roots.Contains(go.transform.root.gameObject);

        /// <summary>Awake for the behaviours of an active object that have not had it yet.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || !InScene(go)) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && behaviours.Contains(b))
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            IEnumerable<GameObject> Walk(GameObject go) =>
                new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Walk(c.gameObject)));
            return roots.ToList().SelectMany(Walk);
        }

        static void Call(MonoBehaviour b, string message)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null) Guard(() => method.Invoke(b, null));
        }

        /// <summary>An exception from game code is printed to standard error and the frame goes on.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e); }
        }
    }

    public static class Time
    {
        public static float time => Engine.frame / 60f;
        public static float deltaTime => 1 / 60f;
    }

    /// <summary>A running coroutine, as StartCoroutine hands it out for StopCoroutine.</summary>
    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
