// Plain stand-in for the Unity engine: audio, animation, rendering and physics components keep their state and do nothing else.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { public float length = 1f; }

    public static class AudioListener { public static float volume = 1f; }

    public class AudioSource : Behaviour
    {
        public float volume = 1f, pitch = 1f, time, dopplerLevel = 1f;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true until Stop, whatever the clip length or loop; in Unity it turns
        /// false once a non-looping clip has played out.
        /// </summary>
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The delay is ignored and playback counts as started at once, where Unity starts the clip
        /// only after delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { oneShots.Add(shot); }
    }

    public class AudioReverbZone : Behaviour { }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state = "";

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void Play(string stateName) { state = stateName; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main
        {
            get { return Host.objects.Where(g => g.tag == "MainCamera" && g.Live).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class Light : Behaviour { public Color color = Color.white; }

    public class LensFlare : Behaviour { }

    public class Projector : Behaviour { public float aspectRatio = 1f; }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        private Material() { }
        public Material(string name) { this.name = name; }
        public void SetColor(string property, Color value) { colors[property] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        private Material[] instances;

        /// <summary>Reading gives this renderer its own copies, named "X (Instance)", as Unity does.</summary>
        public Material[] materials
        {
            get
            {
                if (instances == null)
                    instances = sharedMaterials.Select(m => m == null ? null : new Material(m.name + " (Instance)") { color = m.color, mainTexture = m.mainTexture }).ToArray();
                return (Material[])instances.Clone();
            }
            set { instances = (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                if (sharedMaterials.Length == 0) sharedMaterials = new[] { new Material("Default-Material") };
                return materials[0];
            }
            set { Material[] m = materials; if (m.Length == 0) m = new Material[1]; m[0] = value; materials = m; }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying, enableEmission = true;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 centerOfMass, velocity;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void MovePosition(Vector3 target) { transform.position = target; }
        /// <summary>
        /// Only VelocityChange is applied, at once; the other modes are ignored and velocity never
        /// moves the body, while Unity's physics step applies every mode.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { if (mode == ForceMode.VelocityChange) velocity += force; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>The collider's box in its object's local units; bounds follow the transform.</summary>
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Rotation is ignored here: the box is the scaled size around the position, where Unity's
        /// bounds enclose the rotated collider.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, LossyScale(transform))); } }

        private static Vector3 LossyScale(Transform t)
        {
            return t.parent == null ? t.localScale : Vector3.Scale(LossyScale(t.parent), t.localScale);
        }
    }

    /// <summary>What a collision message carries; the host makes one for the collider that was hit.</summary>
    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider other) { collider = other; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
