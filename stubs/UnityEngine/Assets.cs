// Stand-in for the Unity engine (UnityEngine): assets, audio, WWW, coroutine waits, and a plain
// stand-in for the Android activity and its ad network. Nothing is heard or shown.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset(string text) { m_text = text; }
        public override string ToString() { return m_text; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class AudioClip : Object { }

    // Keeps what plays, for the host to show.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Host.OneShots.Add(clip.name); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Fetches its URL at once: file:// from disk, http as usual.
    public class WWW : IDisposable
    {
        byte[] data;

        public WWW(string url)
        {
            var uri = new Uri(url);
            if (uri.IsFile)
                data = File.ReadAllBytes(uri.LocalPath);
            else
                using (var client = new HttpClient())
                    data = client.GetByteArrayAsync(uri).Result;
        }

        public bool isDone { get { return true; } }

        // The width and height come from a PNG's header.
        public Texture2D texture
        {
            get { return new Texture2D(BigEndian(16), BigEndian(20)); }
        }

        // Lets go of the downloaded bytes; a texture read before stays.
        public void Dispose() { data = null; }

        int BigEndian(int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
    }

    // The activity and its ad network: Call does nothing but log its name; Call<T> answers default,
    // but hasVideo answers true: a rewarded video is always ready (the host's `video N` watches it).
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) { Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return methodName == "hasVideo" ? (T)(object)true : default(T); }
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
