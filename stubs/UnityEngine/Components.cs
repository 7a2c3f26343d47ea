// Stand-in for the Unity engine (not the real engine): the data components. They hold state and
// the plain rules the scripts rely on; there is no physics engine, renderer or animation system.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4
    }

    /// <summary>Something beside a body that says it stands on the ground (the smart colliders).</summary>
    internal interface IGroundSensor
    {
        bool StandsOnGround { get; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;
        /// <summary>
        /// drag is never applied by Integrate, while Unity slows a body by it on each physics step.
        /// </summary>
        public float drag;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints2D constraints;
        public bool simulated = true;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            Vector2 dv = force / (mass > 0 ? mass : 1f);
            velocity += mode == ForceMode2D.Impulse ? dv : dv * Time.fixedDeltaTime;
        }

        internal void Integrate(float dt)
        {
            if (!simulated || bodyType != RigidbodyType2D.Dynamic) return;
            velocity += Physics2D.gravity * gravityScale * dt;
            IGroundSensor ground = gameObject.GetComponent<IGroundSensor>();
            if (ground != null && ground.StandsOnGround && velocity.y < 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.LiveObjects().Where(g => g.activeInHierarchy).ToArray())
            {
                go.GetComponent<Rigidbody2D>()?.Integrate(dt);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public bool usedByComposite;

        protected virtual Vector2 LocalSize { get { return Vector2.one; } }

        /// <summary>
        /// The object's rotation is ignored: the box is the local size times the scale, centred on
        /// the offset point, whereas Unity gives the axis-aligned box around the rotated shape.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 center = transform.TransformPoint(offset);
                return new Bounds(center, new Vector3(Math.Abs(LocalSize.x * s.x), Math.Abs(LocalSize.y * s.y), 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 LocalSize { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
    }

    /// <summary>
    /// Its bounds come from the base class's one-by-one size times the scale, whatever its points,
    /// unlike Unity, which bounds the polygon's points.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 normal;
        public Vector2 point;
        public Collider2D collider;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public GameObject gameObject;
        public Rigidbody2D rigidbody;
        public ContactPoint2D[] contacts;
    }

    public class Sprite : Object
    {
        private readonly Bounds m_bounds;
        public float pixelsPerUnit = 100f;

        /// <summary>A blank sprite of the given size in world units (the art is not here).</summary>
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            m_bounds = new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0));
        }

        public Bounds bounds { get { return m_bounds; } }
        public Rect rect { get { return new Rect(0, 0, m_bounds.size.x * pixelsPerUnit, m_bounds.size.y * pixelsPerUnit); } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        private Sprite m_sprite;
        public Vector2 size;

        public Sprite sprite
        {
            get { return m_sprite; }
            set
            {
                m_sprite = value;
                if (value != null) size = value.bounds.size;
            }
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 local = m_sprite != null ? (Vector2)m_sprite.bounds.size : size;
                return new Bounds(transform.position, new Vector3(Math.Abs(local.x * s.x), Math.Abs(local.y * s.y), 0));
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        internal float seconds;

        public bool IsName(string name) { return state == name; }
        /// <summary>Seconds spent in the state (the stand-in's clips are one second long).</summary>
        public float normalizedTime { get { return seconds; } }
    }

    /// <summary>No animation system: a trigger or Play makes its name the current state.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] private string state = "";
        [NonSerialized] private float stateStart;
        [NonSerialized] private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Play(name);
        }

        public void Play(string stateName)
        {
            state = stateName;
            stateStart = Time.time;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, seconds = Time.time - stateStart };
        }
    }

    public class AudioClip : Object
    {
        /// <summary>A named, empty clip (the sounds are not here).</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] private bool playing;
        [NonSerialized] private bool paused;
        /// <summary>Host side: the clip this source played last (Play or PlayOneShot).</summary>
        [NonSerialized] public AudioClip lastPlayed;
        [NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Nothing ends a clip here, so after Play this stays true until Stop or Pause; in Unity it
        /// turns false once a clip that does not loop has finished.
        /// </summary>
        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
            Record(clip);
        }

        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { Record(oneShot); }

        private void Record(AudioClip c)
        {
            if (c == null) return;
            lastPlayed = c;
            played.Add(c);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;
        public Color backgroundColor = Color.black;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.LiveObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        internal bool Sees(Renderer r)
        {
            Bounds b = r.bounds;
            Vector3 p = transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
            return b.max.x >= p.x - halfWidth && b.min.x <= p.x + halfWidth && b.max.y >= p.y - halfHeight && b.min.y <= p.y + halfHeight;
        }
    }
}
