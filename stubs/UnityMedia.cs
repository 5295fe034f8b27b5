// Stands in for Unity's rendering, animation and audio classes: renderers, sprites, textures,
// materials, legacy Animation with its clips, audio clips and sources, and particle systems.
// Nothing is drawn or heard; what the scripts can observe (which sprite is shown, whether an
// animation or a sound is still playing) follows game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the components that draw an object.</summary>
    public class Renderer : Component
    {
        // Whether the object is drawn; true for a new renderer.
        public bool enabled { get; set; } = true;

        public Material material { get; set; }

        // Higher values are drawn on top of lower ones.
        public int sortingOrder { get; set; }
    }

    /// <summary>Draws a sprite, tinted by color (white, so untinted, for a new one).</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>A picture to draw, cut from a texture.</summary>
    public class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }

        // Only the texture is kept: nothing is drawn, so the rectangle and pivot are unused.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            return sprite;
        }
    }

    /// <summary>Base of the image classes: only its size in pixels.</summary>
    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    /// <summary>An image in memory. Only its size is kept, not its pixels.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size from PNG data: the big-endian width and height of the IHDR chunk at
        /// bytes 16 to 23. Returns false, leaving the texture as it was, if the data is not a PNG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            width = ReadBigEndianInt(data, 16);
            height = ReadBigEndianInt(data, 20);
            return true;
        }

        private static int ReadBigEndianInt(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }

    /// <summary>How a renderer draws; it has no settings here.</summary>
    public class Material : Object
    {
    }

    /// <summary>A named animation that lasts length seconds.</summary>
    public class AnimationClip : Object
    {
        // Seconds; the host sets it, as the clip's keys are not modelled.
        public float length { get; set; }
    }

    /// <summary>
    /// Legacy animation player. Playing a clip only takes time: the animation counts as
    /// playing for clip.length seconds of game time (Time.time) from Play.
    /// </summary>
    public class Animation : Behaviour
    {
        // Clips by the name they were added under. A list, so that a copy made by Instantiate
        // gets a list of its own.
        private List<KeyValuePair<string, AnimationClip>> namedClips = new List<KeyValuePair<string, AnimationClip>>();
        private AnimationClip playingClip;
        private float endTime;

        // The clip that Play() plays.
        public AnimationClip clip { get; set; }

        // Whether clip plays by itself when the object starts; true for a new component.
        public bool playAutomatically { get; set; } = true;

        // True until the played clip's length has passed, or until Stop.
        public bool isPlaying
        {
            get { return playingClip != null && Time.time < endTime; }
        }

        // Plays clip from its start, or lets it go on if it is already playing. Returns false,
        // and plays nothing, when there is no clip.
        public bool Play()
        {
            return PlayClip(clip);
        }

        public void Stop()
        {
            playingClip = null;
        }

        // The clip added under that name with AddClip, or null.
        public AnimationClip GetClip(string name)
        {
            foreach (KeyValuePair<string, AnimationClip> entry in namedClips)
            {
                if (entry.Key == name)
                {
                    return entry.Value;
                }
            }
            return null;
        }

        // Makes the clip playable under newName, replacing any clip already under that name.
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                throw new ArgumentNullException(nameof(clip));
            }
            namedClips.RemoveAll(entry => entry.Key == newName);
            namedClips.Add(new KeyValuePair<string, AnimationClip>(newName, clip));
        }

        private bool PlayClip(AnimationClip toPlay)
        {
            if (toPlay == null)
            {
                return false;
            }
            if (toPlay == playingClip && isPlaying)
            {
                return true;
            }
            playingClip = toPlay;
            endTime = Time.time + toPlay.length;
            return true;
        }

        // Sent by the engine when the object starts.
        private void Start()
        {
            if (playAutomatically)
            {
                Play();
            }
        }
    }

    /// <summary>Sound data that lasts length seconds.</summary>
    public class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public float length { get; private set; }

        // A silent clip lasting lengthSamples / frequency seconds. Channels and streaming make
        // no difference here.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0)
            {
                throw new ArgumentException("An audio clip needs positive lengthSamples, channels and frequency.");
            }
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = lengthSamples / (float)frequency;
            return clip;
        }
    }

    /// <summary>
    /// Plays an audio clip. Nothing is heard: the source counts as playing for clip.length
    /// seconds of game time (Time.time) from Play, or until Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool playing;
        private float endTime;

        public AudioClip clip { get; set; }

        public bool isPlaying
        {
            get { return playing && Time.time < endTime; }
        }

        // Plays clip from its start, even if it was playing; does nothing without a clip.
        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            endTime = Time.time + clip.length;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    /// <summary>
    /// A particle effect. Like a looping effect, it plays from Play on.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
