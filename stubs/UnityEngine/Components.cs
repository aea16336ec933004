// Stand-in for UnityEngine's built-in components: camera, renderers, 2D physics, audio (the speaker,
// printed), particles and the legacy Animation. Nothing is drawn; state is kept for the host to show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        /// <summary>
        /// Treats every camera as orthographic and unrotated, whereas Unity's also handles
        /// perspective cameras and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [SerializeField] private bool _enabled = true;
        [SerializeField] private Material _material;
        public int sortingOrder;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Holds a fixed two points with no positionCount to change it, unlike Unity's
        /// LineRenderer.
        /// </summary>
        [SerializeField] private Vector3[] _positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
    }

    public class Sprite : Object
    {
        public Rect rect;
        internal string assetPath;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>The speaker: prints what plays, loops and stops while it is not muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        [SerializeField] private bool _mute;
        private float _startTime = -1f;
        private AudioClip _playing;

        public bool mute
        {
            get { return _mute; }
            set { _mute = value; }
        }

        public bool isPlaying
        {
            get { return _playing != null && (loop || Time.unscaledTime - _startTime < _playing.length); }
        }

        public void Play()
        {
            if (clip == null) return;
            _playing = clip;
            _startTime = Time.unscaledTime;
            if (!_mute) Engine.Print("[speaker] " + (loop ? "loop " : "play ") + clip.name);
        }

        public void Stop()
        {
            if (isPlaying && !_mute) Engine.Print("[speaker] stop " + _playing.name);
            _playing = null;
        }

        internal override void EngineAwake()
        {
            if (playOnAwake && clip != null) Play();
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool playOnAwake = true;
        private float _startTime = float.NegativeInfinity;
        private bool _playing;

        public bool isPlaying { get { return _playing && (loop || Time.time - _startTime < duration); } }

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop() { _playing = false; }

        internal override void EngineAwake()
        {
            if (playOnAwake) Play();
        }
    }

    /// <summary>The legacy Animation component: keeps which clip plays.</summary>
    public class Animation : Behaviour
    {
        public string clip;
        public string playing { get; private set; }

        /// <summary>
        /// Both overloads always report success, whereas Unity returns false when there is no clip
        /// to play.
        /// </summary>
        public bool Play()
        {
            playing = clip ?? "default";
            return true;
        }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop() { playing = null; }
        public bool isPlaying { get { return playing != null; } }
    }

    public struct LayerMask
    {
        private static readonly List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;

        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

        /// <summary>User layers are numbered from 8 in the order their names are first asked for.</summary>
        public static int NameToLayer(string name)
        {
            int i = _names.IndexOf(name);
            if (i >= 0) return i;
            // Unity returns -1 for a name that no layer has. Here the name is added as a new layer
            // instead.
            _names.Add(name);
            return _names.Count - 1;
        }

        public static int GetMask(params string[] names) { return names.Aggregate(0, (m, n) => m | (1 << NameToLayer(n))); }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        internal abstract bool Contains(Vector2 p);
        internal abstract Vector2 HalfExtents { get; }

        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D a && other is CircleCollider2D b)
                return (a.Center - b.Center).magnitude <= a.Radius + b.Radius;
            if (this is CircleCollider2D c) return c.TouchesBox(other);
            if (other is CircleCollider2D d) return d.TouchesBox(this);
            Vector2 delta = Center - other.Center, sum = HalfExtents + other.HalfExtents;
            return Mathf.Abs(delta.x) <= sum.x && Mathf.Abs(delta.y) <= sum.y;
        }
        public bool OverlapPoint(Vector2 p) { return Contains(p); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// The box stays axis-aligned whatever the rotation, whereas Unity's BoxCollider2D turns
        /// with its transform.
        /// </summary>
        internal override Vector2 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
            }
        }

        internal override bool Contains(Vector2 p)
        {
            Vector2 d = p - Center, h = HalfExtents;
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector2 HalfExtents { get { return new Vector2(Radius, Radius); } }
        internal override bool Contains(Vector2 p) { return (p - Center).magnitude <= Radius; }

        internal bool TouchesBox(Collider2D box)
        {
            Vector2 c = Center, bc = box.Center, h = box.HalfExtents;
            Vector2 nearest = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
            return (nearest - c).magnitude <= Radius;
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool simulated = true;

        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime / mass; }

        internal void Simulate(float dt)
        {
            // Kinematic bodies stay still here even with a velocity, whereas Unity moves them by
            // it. Bodies never push each other apart, since only trigger overlaps are computed.
            if (!simulated || bodyType != RigidbodyType2D.Dynamic) return;
            velocity += Physics2D.gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        internal static void Step()
        {
            foreach (GameObject g in Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList())
            {
                Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
                if (rb != null) rb.Simulate(Time.fixedDeltaTime);
            }
            Engine.Triggers();
        }

        /// <summary>Of the colliders on the point, the one with the lowest z, as Unity returns.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = ~0)
        {
            // Layer 2 is skipped even when layerMask includes it. Unity leaves that layer out only
            // through its default mask.
            return Engine.LiveColliders()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.gameObject.layer != 2 && c.Contains(point))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
        }
    }
}
