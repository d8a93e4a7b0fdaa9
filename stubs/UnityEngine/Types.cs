/*
 * Stand-in for the Unity engine's value types and assets (not Unity's code): Vector2, Vector3,
 * Quaternion, Color, Mathf, Texture, Camera, ExecuteInEditMode and sound (AudioClip, AudioListener,
 * WWW). There is no renderer or audio device: assets only carry the data the scripts read.
 */
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        /// <summary>
        /// Exact comparison; Unity's == treats vectors within a tiny distance of each other as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector2 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        /// <summary>
        /// Prints full float precision, where Unity rounds to a fixed number of decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Holds no components and so no rotation, unlike Unity's identity of (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public class Texture : Object { }

    public class Camera : Behaviour { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public bool isReadyToPlay { get; set; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WWW
    {
        string url;
        public WWW(string url) { this.url = url; }

        // A file:// URL is read from disk; a WAV header gives the length. Other URLs never finish.
        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            AudioClip clip = new AudioClip { name = url };
            if (!url.StartsWith("file://")) return clip;
            byte[] data = File.ReadAllBytes(new Uri(url).LocalPath);
            // Assumes a 44-byte WAV header, where Unity decodes the file's real format.
            int byteRate = data.Length > 44 ? BitConverter.ToInt32(data, 28) : 0;
            clip.length = byteRate > 0 ? (data.Length - 44f) / byteRate : 0;
            clip.isReadyToPlay = true;
            return clip;
        }
    }
}
