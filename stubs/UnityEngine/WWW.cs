// Stand-in for UnityEngine.WWW: fetches a URL over HTTP in the background; a coroutine that
// yields it resumes when isDone. file:// URLs read the local file. An asset bundle it fetches
// is the stand-in's empty one.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 before the fetch completes and 1 after it, unlike Unity, whose progress rises
        /// through the download; uploadProgress below does the same.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return bytes == null ? 0 : bytes.Length; } }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public int threadPriority { get; set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Fetch(url, postData, headers);
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    bytes = await System.IO.File.ReadAllBytesAsync(new Uri(url).LocalPath).ConfigureAwait(false);
                    return;
                }
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (var h in headers)
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false))
                {
                    // Only the response's own headers are copied, so content headers such as
                    // Content-Type, which HttpClient keeps on resp.Content.Headers, are missing
                    // here, unlike Unity.
                    foreach (var h in resp.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        /// <summary>The stand-in's empty bundle once the download is done without error; the engine's bundle format is not read.</summary>
        public AssetBundle assetBundle { get { return isDone && error == null && bytes != null ? bundle ?? (bundle = new AssetBundle { name = url }) : null; } }
        AssetBundle bundle;

        /// <summary>Downloads the bundle; there is no cache, so every call fetches it.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

        /// <summary>
        /// An empty body: the fetch runs on to its end, unlike Unity, where Dispose aborts a
        /// download in progress.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }

        public byte[] data
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (var f in fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value));
                return System.Text.Encoding.UTF8.GetBytes(string.Join("&", parts));
            }
        }

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}
