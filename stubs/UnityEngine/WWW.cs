// Stands in for UnityEngine.WWW/WWWForm (synchronous HTTP, WWW_BASE rewrite), Caching and AssetBundle (a bundle is a text file naming its assets, one a line).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    /// The request is made when the WWW is created (timeout 5 s), so it is done at once.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string url { get; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone => true;
        public float progress => 1f;
        public int bytesDownloaded => bytes.Length;
        public string text => Encoding.UTF8.GetString(bytes);
        AssetBundle bundle;
        public AssetBundle assetBundle => bundle ?? (error == null ? bundle = new AssetBundle(text) : null);
        /// <summary>
        /// The texture is always a fresh 2x2 one named after the url, whatever bytes came back,
        /// while Unity's WWW decodes the downloaded image into it.
        /// </summary>
        public Texture2D texture => new Texture2D(2, 2) { name = url };

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data ?? new byte[0]) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        /// <summary>
        /// The headers argument is ignored in this stub, while Unity's WWW sends these headers with
        /// the request.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Request(postData);
        }
        WWW(string url, AssetBundle cached) { this.url = url; bundle = cached; }

        /// With the setting WWW_BASE, http://host/path goes to $WWW_BASE/host/path.
        public static string Rewrite(string url)
        {
            string b = Environment.GetEnvironmentVariable("WWW_BASE");
            if (string.IsNullOrEmpty(b)) return url;
            int i = url.IndexOf("://", StringComparison.Ordinal);
            return b.TrimEnd('/') + "/" + (i >= 0 ? url.Substring(i + 3) : url);
        }

        void Request(byte[] postData)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Rewrite(url));
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using var resp = client.Send(req);
                var body = resp.Content.ReadAsByteArrayAsync().Result;
                if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                else bytes = body;
            }
            catch (Exception ex)
            {
                var e = ex is AggregateException a ? a.InnerException : ex;
                error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            if (Caching.cache.TryGetValue((url, version), out string content)) return new WWW(url, new AssetBundle(content));
            var w = new WWW(url);
            if (w.error == null) Caching.cache[(url, version)] = w.text;
            return w;
        }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
        public void Dispose() { }
    }

    public static class Caching
    {
        /// <summary>
        /// The cache lives in memory for this process only, whereas Unity's Caching keeps
        /// downloaded bundles on disk between runs.
        /// </summary>
        internal static readonly Dictionary<(string url, int version), string> cache = new Dictionary<(string, int), string>();
        public static bool ready => true;
        public static bool enabled => true;
        public static bool IsVersionCached(string url, int version) => cache.ContainsKey((url, version));
        public static bool CleanCache() { cache.Clear(); return true; }
    }

    public class AssetBundle : Object
    {
        readonly List<string> names;
        internal AssetBundle(string content)
        {
            names = content.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
        }
        public bool Contains(string name) => names.Contains(name);
        public string[] GetAllAssetNames() => names.ToArray();
        public Object LoadAsset(string name, Type type)
        {
            if (!names.Contains(name)) return null;
            if (type == typeof(Material)) return new Material(name);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(LoadAsset(name, type));
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        /// <summary>
        /// Unloading does nothing in this stub, so the bundle still answers Contains and LoadAsset
        /// afterwards, while Unity's Unload frees the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; }
        internal AssetBundleRequest(Object asset) { this.asset = asset; }
    }
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
