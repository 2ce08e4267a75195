// Stand-in for the Unity engine: the scene, the frame loop and what the host drives it with. Not a
// part of the engine's own API; the host (play/) registers its scene builders here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string sceneToLoad;

        internal static double time;
        public static string sceneName { get; private set; }
        /// <summary>How many scenes have loaded; the host compares it to see a new one.</summary>
        public static int loads { get; private set; }
        public static bool quit { get; internal set; }

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;

            public Pending(MonoBehaviour owner, string method, double due)
            {
                this.owner = owner;
                this.method = method;
                this.due = due;
            }
        }

        public static void Register(string name, Action builder)
        {
            builders[name] = builder;
        }

        internal static void RequestLoad(string name)
        {
            sceneToLoad = name;
        }

        /// <summary>Replaces the scene with the one the builder makes; its objects start in the next frame.</summary>
        public static void Load(string name)
        {
            objects = new List<GameObject>();
            invokes.Clear();
            destroys.Clear();
            coroutines.Clear();
            touching = new HashSet<(Collider2D, Collider2D)>();
            quit = false;
            Input.Reset();
            builders[name]();
            sceneName = name;
            loads++;
        }

        /// <summary>Takes the object and its children out of the scene, to be instantiated only.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            objects.Remove(obj);
            obj.inScene = false;
            foreach (Transform child in obj.transform) Prefab(child.gameObject);
            return obj;
        }

        /// <summary>Every object of the scene, active or not, that has the name.</summary>
        public static GameObject FindAny(string name) =>
            objects.Find(obj => obj.inScene && obj.name == name);

        /// <summary>The objects of the scene without a parent, in the order they were made.</summary>
        public static List<GameObject> Roots() =>
            objects.FindAll(obj => obj.inScene && obj.transform.parent == null);

        /// <summary>
        /// One frame: Starts, triggers, OnMouseDown, Updates, coroutines, due Invokes, due destroys,
        /// then a scene asked for by LoadScene replaces the current one.
        /// </summary>
        public static void Frame()
        {
            time += FrameTime;
            StartAll();
            Triggers();
            if (Input.GetMouseButtonDown(0)) MouseDown();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && Live(behaviour)) Call(behaviour, "Update");
            }
            foreach (var entry in coroutines.ToArray())
            {
                // The stub ignores what a routine yields and resumes it every frame, unlike Unity,
                // which waits out a yielded WaitForSeconds or a nested routine.
                if (Live(entry.owner) && !entry.routine.MoveNext()) coroutines.Remove(entry);
            }
            foreach (Pending pending in invokes.ToArray())
            {
                if (pending.due <= time + 1e-6)
                {
                    invokes.Remove(pending);
                    Call(pending.owner, pending.method);
                }
            }
            foreach (var entry in destroys.ToArray())
            {
                if (entry.due <= time + 1e-6)
                {
                    destroys.Remove(entry);
                    Remove(entry.obj);
                }
            }
            coroutines.RemoveAll(entry => entry.owner.gameObject.destroyed);
            invokes.RemoveAll(pending => pending.owner.gameObject.destroyed);
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        internal static void Destroy(GameObject obj, float t)
        {
            destroys.Add((obj, time + t));
        }

        static void Remove(GameObject obj)
        {
            if (obj.destroyed) return;
            foreach (Transform child in obj.transform) Remove(child.gameObject);
            obj.destroyed = true;
            obj.transform.parent?.children.Remove(obj.transform);
            objects.Remove(obj);
        }

        /// <summary>A copy of the object with its children and their components, fields copied.</summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                // Private fields are copied too, and references into the original's own hierarchy
                // are not redirected to the copy, unlike Unity's Instantiate, which copies
                // serialized fields only and remaps such references.
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.DeclaringType != typeof(MonoBehaviour)) field.SetValue(clone, field.GetValue(component));
                    }
                }
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((owner, routine));
        }

        static bool Live(MonoBehaviour behaviour) =>
            !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject obj in objects.ToArray())
            {
                if (!obj.inScene || !obj.activeInHierarchy) continue;
                foreach (Component component in obj.components)
                {
                    if (component is MonoBehaviour behaviour) list.Add(behaviour);
                }
            }
            return list;
        }

        static void StartAll()
        {
            List<MonoBehaviour> waiting;
            // Only Start is called: Awake and OnEnable are never sent, unlike Unity, which calls
            // them when an object loads or is made.
            while ((waiting = Behaviours().FindAll(behaviour => !behaviour.started)).Count > 0)
            {
                foreach (MonoBehaviour behaviour in waiting)
                {
                    if (!Live(behaviour)) continue;
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        static object Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) return null;
            try
            {
                return info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception escapes and stops the host, unlike Unity, which logs it
                // and goes on with the frame.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject obj in objects)
            {
                if (obj.inScene && obj.activeInHierarchy) list.AddRange(obj.components.FindAll(c => c is Collider2D).ConvertAll(c => (Collider2D)c));
            }
            return list;
        }

        /// <summary>
        /// Each MonoBehaviour on each object gets OnTriggerEnter2D when two colliders begin to overlap,
        /// OnTriggerExit2D when they part.
        /// </summary>
        static void Triggers()
        {
            List<Collider2D> colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two overlapping boxes trigger here, unlike Unity, where at least one
                    // collider must be a trigger and one object must have a Rigidbody2D.
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair)) Tell(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
            foreach (var pair in now)
            {
                if (!touching.Contains(pair)) Tell(pair.Item1, pair.Item2, "OnTriggerEnter2D");
            }
            touching = now;
        }

        /// <summary>Each live MonoBehaviour on each of the two objects gets the call with the other's collider.</summary>
        static void Tell(Collider2D a, Collider2D b, string method)
        {
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                foreach (Component component in self.gameObject.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && Live(behaviour)) Call(behaviour, method, other);
                }
            }
        }

        /// <summary>The active collider under the pointer gets OnMouseDown, run as a coroutine where it returns one.</summary>
        static void MouseDown()
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
            // The first containing collider in creation order gets the call, unlike Unity, which
            // sends it to the frontmost one under the pointer.
            Collider2D hit = Colliders().Find(collider => collider.Contains(point));
            if (hit == null) return;
            foreach (Component component in hit.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && Call(behaviour, "OnMouseDown") is IEnumerator routine)
                {
                    StartCoroutine(behaviour, routine);
                }
            }
        }
    }
}
