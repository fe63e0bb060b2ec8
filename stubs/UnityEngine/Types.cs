// Stand-in for the Unity engine (not Unity itself): maths, plain raycasts, downloads, textures and
// the components that the scripts in src/ read and write. Nothing is rendered: the camera looks along
// +z without perspective, one screen pixel to one world unit, and the screen is blank (black).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public static class Mathf
    {
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Random
    {
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public record struct Color(float r, float g, float b, float a = 1);

    public record struct Rect(float x, float y, float width, float height);

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
    }

    /// <summary>A sphere round its object's world position, as wide as the object's largest scale.</summary>
    public class Collider : Component { }

    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0), new Vector3(0, 0, 1));
    }

    public static class Physics
    {
        /// <summary>The nearest collider, active in the hierarchy, that the ray meets ahead of its origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var g in GameObject.All.Where(g => g.activeInHierarchy))
            {
                var c = g.GetComponent<Collider>();
                if (c == null) continue;
                Vector3 s = g.transform.lossyScale, to = g.transform.position - ray.origin;
                float r = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) / 2;
                float along = Vector3.Dot(to, ray.direction), miss = Vector3.Dot(to, to) - along * along;
                if (miss >= r * r) continue;
                float t = along - MathF.Sqrt(r * r - miss);
                if (along < 0 || t >= nearest) continue;
                nearest = t;
                hitInfo = new RaycastHit { transform = g.transform, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This only sets the flag, which never turns back off, unlike Unity, where isPlaying ends
        /// with the clip.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>Copies the blank screen, which is black, into the texture.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                Array.Clear(pixels, ((destY + y) * width + destX) * 3, (int)source.width * 3);
        }

        /// <summary>
        /// Does nothing, since nothing is rendered; Unity uploads the pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 3, width * 3);
                }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            var buffer = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(buffer, data.Length);
            png.Write(buffer);
            png.Write(body);
            BinaryPrimitives.WriteUInt32BigEndian(buffer, ~crc);
            png.Write(buffer);
        }

        /// <summary>The size from a PNG's header; anything else gives Unity's small 8x8 error texture.</summary>
        internal static Texture2D FromImage(byte[] data) =>
            data.Length >= 24 && data[0] == 137 && data[1] == 'P'
                ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)), TextureFormat.RGB24, false)
                : new Texture2D(8, 8, TextureFormat.RGB24, false);
    }

    /// <summary>A real HTTP GET; the standard proxy settings apply.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        static readonly List<Task> pending = new List<Task>();
        readonly Task<(byte[] body, string error)> request;

        public WWW(string url)
        {
            request = Get(url);
            lock (pending) pending.Add(request);
        }

        static async Task<(byte[], string)> Get(string url)
        {
            try
            {
                var response = await client.GetAsync(url);
                var body = await response.Content.ReadAsByteArrayAsync();
                return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (Array.Empty<byte>(), e.Message);
            }
        }

        public bool isDone => request.IsCompleted;
        public string error => isDone ? request.Result.error : null;
        public string text => Encoding.UTF8.GetString(request.Result.body);
        public Texture2D texture => Texture2D.FromImage(request.Result.body);

        internal static void WaitPending()
        {
            Task[] waiting;
            lock (pending)
            {
                waiting = pending.ToArray();
                pending.Clear();
            }
            // The frame blocks for up to ten seconds on the downloads begun since the last frame,
            // which Unity never does. A download still running after that is left to finish on its
            // own and is seen through isDone.
            Task.WaitAll(waiting, TimeSpan.FromSeconds(10));
        }
    }
}
