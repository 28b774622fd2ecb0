// Stand-in for the Unity engine's animation, cameras and sound: they keep their state and draw or
// play nothing. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the name of the clip it plays; the scene's builder gives the clips and their lengths.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public WrapMode wrapMode;

        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : null;

        /// <summary>Stand-in for a clip added in the editor: its name and length in seconds.</summary>
        public void AddClip(string name, float length) => states[name] = new AnimationState { length = length };

        public bool Play(string animation)
        {
            playing = animation;
            return states.ContainsKey(animation);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode) => playing = animation;

        public void Stop() => playing = null;

        public bool IsPlaying(string name) => playing == name;
    }

    public class AnimationState
    {
        public float length { get; internal set; }
    }

    public enum WrapMode { Once = 1 }

    public enum PlayMode { StopAll = 4 }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;

        /// <summary>Nothing is rendered: every screen point maps to the camera's place.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioClip : Object
    {
        /// <summary>Stand-in: set by whoever builds the scene, as the imported sound would.</summary>
        public float length;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }
}
