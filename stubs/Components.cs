// Stand-in for the engine's built-in components (UnityEngine): camera, plain 2D physics, audio,
// animator, particles and sprites, written from what src/ calls. Not the engine; see README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                    if (cam.tag == "MainCamera") return cam;
                return null;
            }
        }

        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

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

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
        }
    }

    /// <summary>A box collider of the given size around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Collider2D here is itself a box with a size; in Unity, size belongs to BoxCollider2D.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds { get { return new Bounds(transform.position, new Vector3(size.x, size.y, 0)); } }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No gravity acts on bodies here, while Unity's Rigidbody2D falls under Physics2D.gravity
        /// with a gravityScale of 1 by default.
        /// </summary>
        public Vector2 velocity;
        public float mass = 1;
        internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity = velocity + f / mass;
            else force = force + f;
        }
    }

    public class ConstantForce2D : Behaviour
    {
        public Vector2 force;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }

        internal Collision2D(GameObject other, Vector2 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    public struct RaycastHit2D { }

    public struct RaycastHit { }

    /// <summary>No 3D colliders exist here.</summary>
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
    }

    public static class Physics2D
    {
        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled) list.Add(c);
            return list;
        }

        /// <summary>The colliders under the point, nearest the camera (lowest z) first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = Colliders().FindAll(c => c.bounds.Contains(new Vector3(point.x, point.y, c.transform.position.z)));
            hits.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return hits.ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D[] hits = OverlapPointAll(point);
            return hits.Length > 0 ? hits[0] : null;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                ConstantForce2D constant = body.GetComponent<ConstantForce2D>();
                Vector2 total = body.force + (constant != null && constant.enabled ? constant.force : Vector2.zero);
                body.velocity = body.velocity + total / body.mass * dt;
                body.force = Vector2.zero;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }
            List<Collider2D> colliders = Colliders();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    bool touching = ba.min.x <= bb.max.x && bb.min.x <= ba.max.x && ba.min.y <= bb.max.y && bb.min.y <= ba.max.y;
                    // Overlaps are only reported to Engine.Collide; bodies pass through each
                    // other, where Unity's solver keeps them apart.
                    Engine.Collide(a, b, touching);
                }
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays in real time: isPlaying holds from Play until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        AudioClip current;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public float minDistance = 1;
        public float maxDistance = 500;
        public float dopplerLevel = 1;
        bool playing;
        float startTime;

        /// <summary>Setting a different clip stops the source.</summary>
        public AudioClip clip
        {
            get { return current; }
            set { if (value != current) playing = false; current = value; }
        }

        public bool isPlaying
        {
            // Pitch doesn't change how long a clip plays here, unlike Unity, where a higher pitch
            // ends it sooner.
            get { return playing && clip != null && (loop || Engine.realTime - startTime < clip.length); }
        }

        public void Play()
        {
            playing = clip != null;
            startTime = Engine.realTime;
        }

        public void Stop() { playing = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AnimationClip : Object { }

    public struct AnimatorStateInfo
    {
        internal string state;

        /// <summary>
        /// Only the exact state name matches here; Unity's IsName also accepts the layer-qualified
        /// path.
        /// </summary>
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps its parameters and the state each layer was told to play.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, string> states = new Dictionary<int, string>();

        T Get<T>(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? (T)value : default(T);
        }

        public void SetTrigger(string name)
        {
            // The trigger stays set here, while Unity resets a trigger once a transition consumes
            // it; no transitions exist in this stub.
            parameters[name] = true;
            if (Engine.TriggerSet != null) Engine.TriggerSet(this, name);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void Play(string stateName, int layer) { states[layer] = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            string state;
            states.TryGetValue(layer, out state);
            return new AnimatorStateInfo { state = state };
        }
    }

    public class ParticleSystem : Component
    {
        public bool loop;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
