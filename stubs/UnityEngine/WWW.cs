// Stand-in for Unity's WWW and WWWForm over real HTTP (and file://). The request is made when the WWW is
// created; it reports done after Latency of game time, so a reply never lands in the frame that sent it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>Called when a request ends, with its address and the HTTP status (0 when it failed).</summary>
        public static Action<WWW, int> Completed;

        readonly string _url;
        byte[] _bytes = new byte[0];
        string _error;
        int _status;
        readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _url = url;
            Fetch(postData, headers);
        }

        void Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(_url);
                if (uri.IsFile)
                {
                    if (File.Exists(uri.LocalPath)) { _bytes = File.ReadAllBytes(uri.LocalPath); _status = 200; }
                    else _error = "Couldn't open file " + uri.LocalPath;
                }
                else
                {
                    HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        string type = "application/x-www-form-urlencoded";
                        // Of the supplied headers, only Content-Type is sent, unlike Unity, which
                        // sends every header given.
                        if (headers != null && headers.ContainsKey("Content-Type")) type = headers["Content-Type"];
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                    }
                    using (HttpResponseMessage res = client.Send(req))
                    {
                        _status = (int)res.StatusCode;
                        _bytes = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        // Only the response's general headers are copied. Content headers such as
                        // Content-Type sit on res.Content.Headers and so are absent here, unlike
                        // in Unity.
                        foreach (var h in res.Headers) _headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        if (!res.IsSuccessStatusCode) _error = _status + " " + res.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e is HttpRequestException || e.InnerException != null ? "Couldn't connect to server" : e.Message;
                _bytes = new byte[0];
            }
            if (Completed != null) Completed(this, _status);
        }

        public string url { get { return _url; } }
        /// <summary>A reply takes this much game time to arrive, as on a phone's network.</summary>
        public const float Latency = 0.1f;
        readonly float _doneAt = Time.realtimeSinceStartup + Latency;
        public bool isDone { get { return Time.realtimeSinceStartup >= _doneAt; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// Fixed at 1 in this stub, unlike Unity, which reports the share of the body sent so far.
        /// </summary>
        public float uploadProgress { get { return 1f; } }
        public int bytesDownloaded { get { return _bytes.Length; } }
        public string error { get { return _error; } }
        public byte[] bytes { get { return _bytes; } }
        public int size { get { return _bytes.Length; } }
        public string text { get { return Encoding.UTF8.GetString(_bytes); } }
        public Dictionary<string, string> responseHeaders { get { return _headers; } }
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.name = _url;
                t.LoadImage(_bytes);
                return t;
            }
        }
        public Texture2D textureNonReadable { get { return texture; } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(_bytes); }
        public AudioClip audioClip { get { return GetAudioClip(false); } }
        /// <summary>
        /// Gives an empty clip named after the address and ignores the downloaded bytes and threeD,
        /// unlike Unity, which decodes the audio.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = _url }; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD); }
        public AssetBundle assetBundle { get { return string.IsNullOrEmpty(_error) ? AssetBundle.CreateFromMemoryImmediate(_bytes) : null; } }
        public void Dispose() { }

        /// <summary>
        /// Ignores version and keeps no cache, so every call downloads again, unlike Unity.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!*'()".IndexOf(c) >= 0) sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        /// <summary>
        /// The encoding e is ignored, because Uri.UnescapeDataString always decodes escaped bytes
        /// as UTF-8.
        /// </summary>
        public static string UnEscapeURL(string s, Encoding e)
        {
            return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
