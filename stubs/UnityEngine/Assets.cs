// Stand-in for the Unity engine: assets and loading (Resources, TextAsset, Texture2D, Sprite, AssetBundle, WWW).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        // A prefab the host registered, else Resources/<path>.txt beside the program as a TextAsset.
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out Object o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        /// <summary>
        /// This unloads nothing and returns an operation that has already finished; in Unity it
        /// frees unreferenced assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true, progress = 1f }; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] png; // the PNG it holds, if it was loaded from one
        readonly bool compressed; // DXT1/DXT5: loading keeps the compression, and EncodeToPNG can't encode it

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { compressed = format == TextureFormat.DXT1 || format == TextureFormat.DXT5; }

        // PNG only: the size comes from the IHDR chunk.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = ReadInt(data, 16);
            height = ReadInt(data, 20);
            png = data;
            return true;
        }
        static int ReadInt(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

        public byte[] EncodeToPNG()
        {
            if (compressed) { Debug.LogError("Unsupported texture format - needs to be uncompressed"); return null; }
            // This returns the PNG bytes that were loaded, unchanged, or blank pixels. Unity
            // encodes the texture's current pixel data, so pixels set after loading would appear
            // in its output.
            return png != null ? (byte[])png.Clone() : BlankPng(width, height);
        }

        // A valid PNG of blank RGBA pixels.
        static byte[] BlankPng(int w, int h)
        {
            var ms = new MemoryStream();
            ms.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            var ihdr = new byte[13];
            WriteInt(ihdr, 0, w); WriteInt(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(ms, "IHDR", ihdr);
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + w * 4];
                for (int y = 0; y < h; y++) z.Write(row);
            }
            Chunk(ms, "IDAT", raw.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }
        static void WriteInt(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            WriteInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            uint crc = 0xffffffff;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            var c = new byte[4];
            WriteInt(c, 0, (int)~crc);
            s.Write(c);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
    }

    // Not the engine format: the host builds a bundle of named objects and registers it under a URL.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        bool unloaded;
        public void Add(string assetName, Object asset) { assets[assetName] = asset; } // stand-in
        public Object LoadAsset(string assetName) { return LoadAsset(assetName, typeof(Object)); }
        public Object LoadAsset(string assetName, Type type)
        {
            return !unloaded && assets.TryGetValue(assetName, out Object o) && type.IsInstanceOfType(o) ? o : null;
        }
        public AssetBundleRequest LoadAssetAsync(string assetName, Type type)
        {
            return new AssetBundleRequest { asset = LoadAsset(assetName, type), doneAtFrame = Engine.frame + 1, progress = 1f };
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects) foreach (Object o in assets.Values) Object.DestroyImmediate(o);
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // Real HTTP GET (HttpClient, in the background) or file:// read; host names listed in UNITY_WWW_HOSTS go to 127.0.0.1:port.
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string url;
        volatile bool finished;
        byte[] data;
        string err;
        Texture2D tex;

        public WWW(string url)
        {
            this.url = url;
            if (Engine.bundles.ContainsKey(url)) { data = new byte[0]; finished = true; return; }
            Task.Run(() => Fetch(url));
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so every call downloads again; Unity keeps
        /// a cached copy for each version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        void Fetch(string address)
        {
            try
            {
                var uri = new Uri(MapHost(address));
                if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    using (HttpResponseMessage r = http.GetAsync(uri).GetAwaiter().GetResult())
                    {
                        data = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) { err = e.InnerException?.Message ?? e.Message; data = data ?? new byte[0]; }
            finished = true;
        }

        static string MapHost(string address)
        {
            string map = Environment.GetEnvironmentVariable(Host.HostsVariable);
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(address, UriKind.Absolute, out Uri u) || u.IsFile) return address;
            foreach (string entry in map.Split(';'))
            {
                string[] kv = entry.Split('=');
                if (kv.Length == 2 && string.Equals(kv[0].Trim(), u.Host, StringComparison.OrdinalIgnoreCase))
                    return new UriBuilder(u) { Scheme = "http", Host = kv[1].Split(':')[0].Trim(), Port = kv[1].Contains(":") ? int.Parse(kv[1].Split(':')[1]) : 80 }.Uri.AbsoluteUri;
            }
            return address;
        }

        public bool isDone { get { return finished; } }
        /// <summary>
        /// Progress jumps from 0 to 1 here, while Unity reports fractional progress during a
        /// download.
        /// </summary>
        public float progress { get { return finished ? 1f : 0f; } }
        public string error { get { return finished ? err : null; } }
        public byte[] bytes { get { return finished ? data : new byte[0]; } }
        public string text { get { return finished ? Encoding.UTF8.GetString(data) : ""; } }
        public Texture2D texture
        {
            get
            {
                if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); }
                return tex;
            }
        }
        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }
        public AssetBundle assetBundle { get { return Engine.bundles.TryGetValue(url, out AssetBundle b) ? b : null; } }
        /// <summary>
        /// This does nothing, so a fetch still in progress keeps running; in Unity, Dispose ends
        /// the request and releases it.
        /// </summary>
        public void Dispose() { }
    }
}
