// Stand-ins for the devices: Handheld and Microphone log each call with what it was asked and
// answer plainly; the microphone records silence by the engine's time. AudioClip holds samples
// and AudioSource plays a clip for its length. No sound is made.
using System;

namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public class Handheld
    {
        public static bool PlayFullScreenMovie(string path)
        {
            return PlayFullScreenMovie(path, Color.black);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor)
        {
            return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full);
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
        }

        // Answers whether it was given a movie to play.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log(string.Format("Handheld.PlayFullScreenMovie({0}, {1}, {2}, {3})", path, bgColor, controlMode, scalingMode));
            return !string.IsNullOrEmpty(path);
        }

        /// <summary>
        /// Like the three methods below it, this only logs, whereas Unity's Handheld acts on the
        /// device itself.
        /// </summary>
        public static void Vibrate() { Debug.Log("Handheld.Vibrate()"); }
        public static void StartActivityIndicator() { Debug.Log("Handheld.StartActivityIndicator()"); }
        public static void StopActivityIndicator() { Debug.Log("Handheld.StopActivityIndicator()"); }
        public static void ClearShaderCache() { Debug.Log("Handheld.ClearShaderCache()"); }

        // -1: no indicator, the default style.
        public static int GetActivityIndicatorStyle()
        {
            Debug.Log("Handheld.GetActivityIndicatorStyle()");
            return -1;
        }
    }

    public sealed class AudioClip : Object
    {
        float[] data;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(this.data, offsetSamples * channels, data, 0, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }
    }

    public sealed class AudioSource : Component
    {
        float playedAt = float.NegativeInfinity;

        public AudioClip clip;
        public bool isPlaying { get { return clip != null && Time.time - playedAt < clip.length; } }

        /// <summary>
        /// Only records the engine time; no sound plays, unlike Unity, and isPlaying then stays
        /// true for the clip's length.
        /// </summary>
        public void Play() { playedAt = Time.time; }
    }

    public static class Microphone
    {
        // One device, unless the host empties the list.
        public static string[] devices = { "Microphone" };
        static AudioClip recording;
        static float startedAt;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Debug.Log(string.Format("Microphone.Start({0}, {1}, {2}, {3})", deviceName, loop, lengthSec, frequency));
            recording = AudioClip.Create(deviceName, lengthSec * frequency, 1, frequency, false);
            startedAt = Time.time;
            return recording;
        }

        public static void End(string deviceName)
        {
            Debug.Log(string.Format("Microphone.End({0})", deviceName));
            recording = null;
        }

        public static bool IsRecording(string deviceName)
        {
            Debug.Log(string.Format("Microphone.IsRecording({0})", deviceName));
            return recording != null;
        }

        // The samples recorded so far, by the engine's time.
        public static int GetPosition(string deviceName)
        {
            Debug.Log(string.Format("Microphone.GetPosition({0})", deviceName));
            if (recording == null) return 0;
            // Stops at the clip's last sample even when Start was asked to loop, whereas Unity's
            // position wraps back to zero in a looping recording.
            return Math.Min((int)Math.Round((Time.time - startedAt) * recording.frequency), recording.samples);
        }
    }
}
