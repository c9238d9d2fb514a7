// Stand-in for the Unity engine's assets and loading: sprites, textures, text assets,
// Resources (files copied from src/Resources/ beside the program), WWW and async operations.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Its size is read from the PNG header of the bytes it is made from.</summary>
    public class Texture2D : Texture
    {
        internal Texture2D(byte[] png)
        {
            if (png.Length >= 24)
            {
                width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
                height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file) && typeof(T) == typeof(TextAsset))
                    return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    /// <summary>A real HTTP GET, completed in the constructor; a failed one leaves no bytes and its message in error.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D(bytes); } }
        public bool isDone { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            try { bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult(); }
            catch (Exception e)
            {
                Debug.Log("WWW " + url + ": " + e.Message);
                bytes = new byte[0];
                error = e.Message;
            }
            isDone = true;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
