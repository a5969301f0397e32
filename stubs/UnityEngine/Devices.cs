// Stand-in for Unity's devices and platform services: the sound device (AudioSource records what
// plays), particle systems, the GUI renderer and screen (draws nothing, 1280x720), and the ad
// network's Android activity (AndroidJavaClass/AndroidJavaObject record each call, show no ad).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        /// <summary>Every Play, in order: the source's name and its volume then.</summary>
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;
        public float volume = 1;
        public float minDistance = 1;
        public float maxDistance = 500;
        public AudioRolloffMode rolloffMode;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(name + " " + volume);
        }

        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component { }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class AndroidJavaObject
    {
        /// <summary>Every method called on the activity, in order.</summary>
        public static readonly List<string> calls = new List<string>();

        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName);
            Debug.Log(className + "." + methodName + "()");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
