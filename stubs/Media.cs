// Stand-in of the engine's (Unity's) camera, sprites, materials, sound and resources, for running
// these scripts off the engine. Nothing is drawn; the audio source is the stand-in's loudspeaker:
// each play and stop prints one line naming its clip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic, 10 units high, on a screen of 1600 by 900 pixels.</summary>
    public class Camera : Component
    {
        const float Width = 1600, Height = 900, UnitsPerPixel = 10 / Height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Width / 2) * UnitsPerPixel, c.y + (p.y - Height / 2) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Width / 2, (p.y - c.y) / UnitsPerPixel + Height / 2, p.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color;
        Material own;
        /// <summary>The renderer's own material.</summary>
        public Material material => own ??= new Material();
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public void Play() => Console.WriteLine($"[sound] play {Name(clip)}{(loop ? " (loop)" : "")}");
        public void Stop() => Console.WriteLine($"[sound] stop {Name(clip)}");
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] play {Name(clip)}");
        static string Name(AudioClip clip) => clip == null ? "(no clip)" : clip.name;
    }

    public static class Resources
    {
        /// <summary>The asset at path under Assets/Resources beside the program, of any file type;
        /// null when there is none, as in the engine.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path));
            bool found = Directory.Exists(dir) && Directory.EnumerateFiles(dir, Path.GetFileName(path) + ".*").Any();
            return found ? new T { name = Path.GetFileName(path) } : null;
        }
    }
}
