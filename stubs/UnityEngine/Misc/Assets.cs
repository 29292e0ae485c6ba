// Stand-in for UnityEngine's asset classes TextAsset, Texture, Texture2D, Sprite, AudioClip and Mesh
// (Unity engine): no art here, so each is a blank placeholder holding only what callers read.
using System;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text ?? "";
        }

        TextAsset() : this("")
        {
        }

        public string text { get { return m_text; } }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }

        internal Texture()
        {
        }
    }

    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        internal Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.name = texture != null ? texture.name : "";
            return sprite;
        }
    }

    public class AudioClip : Object
    {
        // Samples per channel; a blank clip has none and lasts no time.
        internal float[] data = new float[0];
        internal int samples;
        internal int frequency = 44100;

        AudioClip()
        {
        }

        internal float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        // A mono clip of that many silent samples (the microphone records into one).
        internal static AudioClip CreateInternal(string name, int samples, int frequency)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = samples;
            clip.frequency = frequency;
            clip.data = new float[samples];
            return clip;
        }
    }

    public class Mesh : Object
    {
        internal Mesh()
        {
        }
    }
}
