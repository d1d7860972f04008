// Stand-in of the Unity engine (not Unity's code): rendering, physics, audio and UI components that
// hold their state and log what would be heard.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Mesh : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled = true;
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Material trailMaterial;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Collider : Component { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Writes one line per sound to standard error.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.Error.WriteLine("AudioSource Play: " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Console.Error.WriteLine("AudioSource Stop: " + clip?.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.Error.WriteLine("AudioSource PlayOneShot: " + clip?.name);
    }

    public class Canvas : Behaviour { }
}
