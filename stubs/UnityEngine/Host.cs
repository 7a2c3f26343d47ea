// Stand-in for the Unity engine (not the real engine): the host API. The example and the tests
// do the engine's own part through it: step frames, press keys, send the contacts a physics engine
// would find, build scenes, and reset everything between tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CreativeSpore.SmartColliders;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Whether Debug messages are also written to the console.</summary>
        public static bool Echo = true;
        /// <summary>Exceptions the scripts threw (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static IReadOnlyList<string> Logs { get { return Debug.messages; } }
        public static IReadOnlyList<AndroidCall> AndroidCalls { get { return AndroidJavaObject.calls; } }

        /// <summary>Forgets every object, time, input, scene, log and call; PlayerPrefs and the level data
        /// move to the given folder (a new empty one when none is given).</summary>
        public static void Reset(string persistentDataPath = null)
        {
            Engine.Reset();
            Exceptions.Clear();
            Debug.messages.Clear();
            AndroidJavaObject.calls.Clear();
            Random.InitState(0);
            Application.persistentPath = persistentDataPath ?? Path.Combine(Path.GetTempPath(), "unity-host-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentPath);
            PlayerPrefs.Forget();
        }

        internal static void ReportException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        /// <summary>Registers the builder the engine calls when the scene of that name loads.</summary>
        public static void Scene(string name, Action build) { Engine.sceneBuilders[name] = build; }

        /// <summary>Loads a scene at once, as the engine loads the first scene at start.</summary>
        public static void Load(string name)
        {
            Engine.pendingScene = name;
            Engine.LoadPendingScene();
        }

        /// <summary>Creates objects as a scene file does: their Awake and OnEnable wait until all exist.</summary>
        public static void Build(Action build)
        {
            Engine.BeginDefer();
            try
            {
                build();
            }
            finally
            {
                Engine.EndDefer();
            }
        }

        public static void Frame(float dt = 1f / 60f) { Engine.Frame(dt); }

        public static void Frames(int count, float dt = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Engine.Frame(dt);
        }

        /// <summary>Runs frames until the given seconds of real time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            Frames((int)Math.Ceiling(seconds / dt - 1e-4), dt);
        }

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
        }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        /// <summary>Presses or releases an Easy Touch button by name.</summary>
        public static void Touch(string buttonName, bool pressed) { ETCInput.Set(buttonName, pressed); }

        // ---- contacts: each goes to both objects, as the physics engine sends it ----

        public static void TriggerEnter(GameObject a, GameObject b) { Contact("OnTriggerEnter2D", a, b); }
        public static void TriggerStay(GameObject a, GameObject b) { Contact("OnTriggerStay2D", a, b); }
        public static void TriggerExit(GameObject a, GameObject b) { Contact("OnTriggerExit2D", a, b); }

        private static void Contact(string message, GameObject a, GameObject b)
        {
            Engine.SendMessage(a, message, ColliderOf(b), true);
            Engine.SendMessage(b, message, ColliderOf(a), true);
        }

        /// <summary>normal: a's surface normal at the contact, pointing at b; b gets it reversed.</summary>
        public static void CollisionEnter(GameObject a, GameObject b, Vector2 normal)
        {
            Engine.SendMessage(a, "OnCollisionEnter2D", Collision(a, b, normal), true);
            Engine.SendMessage(b, "OnCollisionEnter2D", Collision(b, a, -normal), true);
        }

        /// <summary>normal: a's surface normal at the contact, pointing at b; b gets it reversed.</summary>
        public static void SmartCollisionStay(GameObject a, GameObject b, Vector2 normal)
        {
            Engine.SendMessage(a, "OnSmartCollisionStay2D", SmartCollision(b, normal), true);
            Engine.SendMessage(b, "OnSmartCollisionStay2D", SmartCollision(a, -normal), true);
        }

        private static Collider2D ColliderOf(GameObject go)
        {
            return go.GetComponent<Collider2D>() ?? throw new InvalidOperationException(go.name + " has no Collider2D");
        }

        private static Collision2D Collision(GameObject self, GameObject other, Vector2 normal)
        {
            return new Collision2D
            {
                collider = ColliderOf(other),
                otherCollider = self.GetComponent<Collider2D>(),
                gameObject = other,
                rigidbody = other.GetComponent<Rigidbody2D>(),
                contacts = new[] { new ContactPoint2D { normal = normal, point = other.transform.position, collider = ColliderOf(other) } },
            };
        }

        private static SmartCollision2D SmartCollision(GameObject other, Vector2 normal)
        {
            return new SmartCollision2D
            {
                collider = ColliderOf(other),
                gameObject = other,
                contacts = new[] { new SmartContactPoint { normal = normal } },
            };
        }
    }
}
