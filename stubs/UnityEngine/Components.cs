// Stand-in for Unity's built-in components (UnityEngine): camera with orthographic projection,
// renderers whose bounds follow the transform, materials and textures (PNG size read, never drawn),
// box colliders and raycasts, audio sources that "play" for their clip's length, particle systems.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{

    public class Camera : Behaviour
    {
        /// <summary>
        /// A new camera is orthographic here, while a camera added in Unity starts as a perspective
        /// camera.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5;
        public RenderTexture targetTexture;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main =>
            EngineHost.LiveObjectsTagged("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The mapping is always orthographic, whatever the orthographic flag holds, while
            // Unity projects through the frustum for a perspective camera.
            float h = orthographicSize * 2, w = h * aspect;
            Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            float h = orthographicSize * 2, w = h * aspect;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3((local.x / w + 0.5f) * Screen.width, (local.y / h + 0.5f) * Screen.height, local.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            return new Ray(origin, transform.forward);
        }
        /// <summary>Nothing is drawn; a target texture only records that a frame was rendered.</summary>
        public void Render() { if (targetTexture != null) targetTexture.rendered = true; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            // Any name yields a shader, which is created and cached on first request; Unity
            // returns null for a shader it cannot find.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        [SerializeField] Shader shaderRef;
        [SerializeField] Texture texture;
        [SerializeField] Color tint = Color.white;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { shaderRef = shader; name = shader?.name ?? "Material"; }
        public Material(Material source)
        {
            shaderRef = source.shaderRef; texture = source.texture; tint = source.tint; name = source.name;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
        }
        internal Material() { }
        public Shader shader { get => shaderRef; set => shaderRef = value; }
        public Texture mainTexture { get => texture; set => texture = value; }
        public Color color { get => tint; set => tint = value; }
        public void SetFloat(string prop, float v) => floats[prop] = v;
        /// <summary>
        /// Colors under other property names are dropped, and SetTexture always replaces the main
        /// texture whatever the name; Unity stores each named property.
        /// </summary>
        public void SetColor(string prop, Color c) { if (prop == "_Color" || prop == "_TintColor") tint = c; }
        public void SetTexture(string prop, Texture t) => texture = t;
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        [SerializeField] internal int w, h;
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; this.format = format; }
        internal Texture2D() { }

        /// <summary>Reads the width and height from a PNG (or JPEG) header; nothing is decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) return false;
                    int marker = data[i + 1], len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC2) { h = (data[i + 5] << 8) | data[i + 6]; w = (data[i + 7] << 8) | data[i + 8]; return true; }
                    i += 2 + len;
                }
            }
            return false;
        }
        /// <summary>
        /// These pixel calls do nothing, so pixel data is never stored or read back, while in Unity
        /// they change the texture's pixels.
        /// </summary>
        public void SetPixels32(Color32[] colors) { }
        public void Apply() { }
        public void Apply(bool mipmaps) { }
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>A real PNG of this texture's size (blank pixels: nothing is drawn here).</summary>
        public byte[] EncodeToPNG()
        {
            int width = Math.Max(1, w), height = Math.Max(1, h);
            using var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            using var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            BE(ihdr, 0, width); BE(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; BE(len, 0, data.Length); s.Write(len);
            byte[] td = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(td);
            var crc = new byte[4]; BE(crc, 0, (int)Crc(td)); s.Write(crc);
        }
        static uint Crc(byte[] d)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in d)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }

    public class RenderTexture : Texture
    {
        internal bool rendered;
        public RenderTexture(int width, int height, int depth) { w = width; h = height; }
        public static RenderTexture active { get; set; }
        public void Release() { }
    }

    public class Renderer : Component
    {
        [SerializeField] Material sharedMat;
        [SerializeField] bool enabledFlag = true;
        bool ownsMaterial;
        /// <summary>Bounds in the object's own space; the world bounds follow the transform.</summary>
        public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }

        public Material sharedMaterial { get => sharedMat; set { sharedMat = value; ownsMaterial = false; } }
        public Material material
        {
            get
            {
                if (sharedMat == null) sharedMat = new Material(Shader.Find("Standard"));
                if (!ownsMaterial) { sharedMat = new Material(sharedMat); ownsMaterial = true; }
                return sharedMat;
            }
            set { sharedMat = value; ownsMaterial = true; }
        }

        public Bounds bounds => TransformBounds(transform, localBounds);

        internal static Bounds TransformBounds(Transform t, Bounds local)
        {
            Vector3 mn = local.min, mx = local.max;
            var b = new Bounds(t.TransformPoint(mn), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
            return b;
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => Renderer.TransformBounds(transform, new Bounds(center, size));
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        /// <summary>
        /// The test uses the world axis-aligned box around the collider, so for a rotated box,
        /// points outside it but inside that enclosing box count as hits; Unity tests the rotated
        /// shape itself.
        /// </summary>
        public bool OverlapPoint(Vector2 p) { Bounds b = bounds; return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds => Renderer.TransformBounds(transform, new Bounds(offset, new Vector3(size.x, size.y, 0)));
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>Nearest box collider (as an axis-aligned box in world space) that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                if (Slab(ray, c.bounds, out float d) && d <= best)
                {
                    best = d; found = true;
                    hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return found;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);

        static bool Slab(Ray r, Bounds b, out float dist)
        {
            // tmin starts at 0, so a ray starting inside a box hits it at distance 0; Unity's
            // Raycast skips colliders the ray starts inside.
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = r.origin[i], d = r.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) { dist = 0; return false; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { dist = 0; return false; }
            }
            dist = tmin;
            return true;
        }
    }

    public class AudioClip : Object
    {
        [SerializeField] float seconds;
        public float length => seconds;

        /// <summary>A clip of the given length (host side: for clips that come from the builders).</summary>
        public static AudioClip Create(string name, float lengthSeconds) => new AudioClip { name = name, seconds = lengthSeconds };

        /// <summary>Reads the length from a WAV header (the data chunk's size over the byte rate).</summary>
        internal static AudioClip FromWav(byte[] d)
        {
            var clip = new AudioClip();
            if (d.Length < 44 || d[0] != 'R' || d[8] != 'W') return clip;
            int byteRate = BitConverter.ToInt32(d, 28);
            for (int i = 12; i + 8 <= d.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(d, i, 4);
                int size = BitConverter.ToInt32(d, i + 4);
                if (id == "data") { clip.seconds = byteRate > 0 ? (float)size / byteRate : 0; break; }
                i += 8 + size + (size & 1);
            }
            return clip;
        }
    }


    /// <summary>Makes no sound: playing lasts the clip's length in real (unscaled) time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        float startedAt = -1;
        bool paused;
        float pausedAt;
        /// <summary>How many times Play or PlayOneShot was called (a test can see a sound start).</summary>
        public int PlayCount { get; private set; }

        public bool isPlaying => !paused && startedAt >= 0 && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);
        public float time
        {
            get => startedAt < 0 || clip == null ? 0 : (paused ? pausedAt : Time.unscaledTime - startedAt) % Math.Max(clip.length, 1e-6f);
            // Setting the time, even on a stopped source, sets startedAt and so makes isPlaying
            // true when a clip is set; in Unity, setting time does not start playback.
            set => startedAt = Time.unscaledTime - value;
        }
        public void Play() { startedAt = Time.unscaledTime; paused = false; PlayCount++; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
        /// <summary>
        /// The one-shot clip becomes the source's clip only when it has none, the timer restarts
        /// and volumeScale is ignored; Unity plays one-shots alongside the clip without changing
        /// it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { if (clip == null) clip = c; startedAt = Time.unscaledTime; PlayCount++; }
        public void Stop() { startedAt = -1; paused = false; }
        public void Pause() { if (isPlaying) { pausedAt = Time.unscaledTime - startedAt; paused = true; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }

    public static class Microphone
    {
        public static void End(string deviceName) { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    /// <summary>Plays for its duration; no particles are simulated.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        [SerializeField] bool emissionEnabled = true;
        [SerializeField] float rateOverDistance = 1;
        float startedAt = -1;
        public int PlayCount { get; private set; }

        public struct EmissionModule
        {
            internal ParticleSystem owner;
            public bool enabled { get => owner.emissionEnabled; set => owner.emissionEnabled = value; }
            public float rateOverDistanceMultiplier { get => owner.rateOverDistance; set => owner.rateOverDistance = value; }
        }
        public EmissionModule emission => new EmissionModule { owner = this };
        public struct MainModule
        {
            internal ParticleSystem owner;
            public bool loop { get => owner.loop; set => owner.loop = value; }
        }
        public MainModule main => new MainModule { owner = this };
        public bool isPlaying => startedAt >= 0 && (loop || Time.time - startedAt < duration);
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            startedAt = Time.time; PlayCount++;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) { p.startedAt = Time.time; p.PlayCount++; }
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { startedAt = -1; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.startedAt = -1; }
        /// <summary>
        /// Both stop behaviours end isPlaying at once, while in Unity StopEmitting leaves the
        /// system playing until its live particles die.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior behavior) => Stop(withChildren);
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = Color.white;
    }

    public static class GUI
    {
        /// <summary>True on the frame a tap begins inside the rect (GUI space: y from the top).</summary>
        public static bool Button(Rect r, string text)
        {
            // Only touches that begin inside the rect count, and nothing is drawn; Unity's button
            // also takes the mouse and reports a click when the press is released.
            foreach (Touch t in Input.touches)
                if (t.phase == TouchPhase.Began && r.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
            return false;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
