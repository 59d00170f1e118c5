// Plain stand-in for the engine's physics, media, camera and input parts; not the real engine.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    // No collision detection: the host raises collisions; Step only integrates motion (mass 1).
    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 f) => force += f;
        public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
        internal void Step(float dt)
        {
            // No gravity is added here, unlike Unity, where a non-kinematic body falls under
            // Physics.gravity by default.
            if (!isKinematic) { velocity += force * dt; transform.position += velocity * dt; }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider otherCollider;
        public ContactPoint(Vector3 point, Collider otherCollider) { this.point = point; this.otherCollider = otherCollider; }
    }

    public class Collision
    {
        public Collision(Collider other, Vector3 relativeVelocity = default, params ContactPoint[] contacts)
        { collider = other; this.relativeVelocity = relativeVelocity; this.contacts = contacts ?? new ContactPoint[0]; }
        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
        public GameObject gameObject => collider.gameObject;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Transform transform { get { var rb = rigidbody; return rb ? rb.transform : collider.transform; } }
    }

    // Media keep state only, so a host or test can see what was played or triggered.
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }
        public int playCount { get; private set; }
        /// <summary>
        /// Once set, isPlaying stays true until Play is called with no clip, while Unity clears it
        /// when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; if (isPlaying) { lastPlayed = clip; playCount++; } }
        // A null clip plays nothing and is not counted.
        public void PlayOneShot(AudioClip c) { if (c != null) { lastPlayed = c; playCount++; } }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public int triggerCount { get; private set; }
        public void SetTrigger(string name) { lastTrigger = name; triggerCount++; }
    }

    public class AnimationState { public string name; public float length; }

    public class Animation : Behaviour
    {
        public List<AnimationState> clips = new(); // a list, so a cloned object gets its own
        public bool isPlaying { get; private set; }
        public void AddClip(string name, float length) { clips.RemoveAll(c => c.name == name); clips.Add(new AnimationState { name = name, length = length }); }
        /// <summary>
        /// Play always returns true and isPlaying never clears, while Unity returns false when
        /// there is no clip to play.
        /// </summary>
        public bool Play() => isPlaying = true;
        // A missing clip reads as a blank state of length 0.
        public AnimationState this[string name] => clips.Find(c => c.name == name) ?? new AnimationState { name = name };
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        [System.NonSerialized] Material own; // not copied by Instantiate: a clone makes its own instance
        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        // Copies the shared material for this renderer on first read, as the engine does.
        public Material material
        {
            get
            {
                var s = sharedMaterial;
                if (s is null || !ReferenceEquals(s, own))
                    sharedMaterial = own = s is null ? new Material() : new Material(s) { name = s.name + " (Instance)" };
                return own;
            }
            set => sharedMaterial = own = value;
        }
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        public void Emit(int count) => emitted += count;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { var go = GameObject.FindGameObjectWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; } }
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// Render draws nothing, so targetTexture is left untouched, while Unity renders the
        /// camera's view into it.
        /// </summary>
        public void Render() { }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active { get; set; }
        public int width, height, depth;
        public RenderTexture(int width, int height, int depth = 0) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly byte[] rgba; // row 0 is the bottom row, 4 bytes a pixel
        public Texture2D(int width, int height) { this.width = width; this.height = height; rgba = new byte[width * height * 4]; }
        // Nothing renders, so the pixels read are blank (Color.clear).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < destY + (int)source.height && y < height; y++)
                for (int x = destX; x < destX + (int)source.width && x < width; x++)
                    if (x >= 0 && y >= 0) System.Array.Clear(rgba, (y * width + x) * 4, 4);
        }
        public void Apply() { }
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--) { z.WriteByte(0); z.Write(rgba, y * width * 4, width * 4); }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13]; BE(ihdr, 0, (uint)width); BE(ihdr, 4, (uint)height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", raw.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BE(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            BE(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            BE(b, b.Length - 4, Crc(b, 4, data.Length + 4));
            s.Write(b);
        }
        static uint[] table;
        static uint Crc(byte[] b, int start, int count)
        {
            if (table == null)
            {
                table = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; table[n] = c; }
            }
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < start + count; i++) crc = table[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }
    }

    // There is no keyboard device: every key reads as up.
    public enum KeyCode { None = 0, M = 109 }
    public static class Input { public static bool GetKey(KeyCode key) => false; }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// CreateInstance only constructs the object and calls no Awake or OnEnable, which Unity
        /// runs on a new ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
