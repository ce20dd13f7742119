// Stand-in for Unity's animation, audio and particle components: plain state, nothing is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        List<AnimationClip> clips = new List<AnimationClip>();
        public AnimationClip clip;

        public bool isPlaying { get; private set; }

        public string playing { get; private set; }

        public AnimationClip GetClip(string name) { return clips.Find(c => c.name == name); }

        public int GetClipCount() { return clips.Count; }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>
        /// Returns true for any name, even one with no clip, unlike Unity; isPlaying then stays
        /// true until Stop.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return isPlaying = true;
        }

        public void Stop() { isPlaying = false; }
    }

    public class AnimationClip : Object
    {
        public WrapMode wrapMode;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animator : Behaviour
    {
        public string state = "";

        public void Play(string stateName) { state = stateName; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }

        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Always 0 here; Unity counts the live particles.
        /// </summary>
        public int particleCount { get { return 0; } }

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public Vector3 localVelocity;
    }

    public class ParticleAnimator : Component
    {
        public Vector3 force;
    }
}
