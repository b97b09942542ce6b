// Stand-in for UnityEngine.WWW and UnityEngine.WWWForm (UnityEngine.dll): real HTTP through HttpClient, file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task task;
        readonly DateTime deadline;
        byte[] body;
        string err;
        Texture2D tex;

        public WWW(string url) : this(url, null, null, false) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers, true) { }

        public WWW(string url, byte[] postData) : this(url, postData, null, true) { }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, bool post)
        {
            this.url = url;
            deadline = DateTime.UtcNow.AddSeconds(10);
            task = Task.Run(() => Fetch(url, post ? (postData ?? new byte[0]) : null, headers));
        }

        readonly string url;

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring(7));
                    if (File.Exists(path)) body = File.ReadAllBytes(path);
                    else { body = new byte[0]; err = "Couldn't open file " + path; }
                    return;
                }
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    ByteArrayContent content = new ByteArrayContent(postData);
                    string contentType = "application/x-www-form-urlencoded";
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                            else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    req.Content = content;
                }
                else if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false))
                {
                    body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (TaskCanceledException)
            {
                body = new byte[0];
                err = "Request timeout";
            }
            catch (Exception e)
            {
                body = new byte[0];
                err = e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
            }
        }

        // The first look at a request waits (real time, up to 10 s after it started) so that runs repeat.
        internal void WaitDone(int maxMilliseconds)
        {
            if (task.IsCompleted) return;
            TimeSpan left = deadline - DateTime.UtcNow;
            if (left > TimeSpan.Zero) task.Wait(left < TimeSpan.FromMilliseconds(maxMilliseconds) ? left : TimeSpan.FromMilliseconds(maxMilliseconds));
        }

        /// <summary>
        /// Reading isDone can block the calling thread until the request ends or its 10-second mark
        /// passes. Unity's isDone returns at once.
        /// </summary>
        public bool isDone
        {
            get
            {
                WaitDone(10000);
                return task.IsCompleted;
            }
        }

        public string error
        {
            get { return isDone ? err : null; }
        }

        public byte[] bytes
        {
            get
            {
                if (!isDone) { Debug.LogError("WWW is not ready downloading yet"); return new byte[0]; }
                return body ?? new byte[0];
            }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }

        public Texture2D texture
        {
            get
            {
                if (tex == null)
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(bytes);
                    tex.name = url;
                }
                return tex;
            }
        }

        /// <summary>
        /// Dispose does nothing here, so the request keeps running. Unity's Dispose aborts the
        /// download.
        /// </summary>
        public void Dispose() { }
    }

    // Fields are sent url-encoded; with binary data, as multipart/form-data.
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "BrirofenFormBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
        bool containsFiles;

        public void AddField(string fieldName, string value)
        {
            fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, "text/plain; charset=\"utf-8\""));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            containsFiles = true;
            if (fileName == null) fileName = fieldName + ".dat";
            fields.Add((fieldName, contents ?? new byte[0], fileName, mimeType ?? "application/octet-stream"));
        }

        internal Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = containsFiles ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (!containsFiles)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var f in fields)
                    {
                        if (sb.Length > 0) sb.Append('&');
                        sb.Append(WebUtility.UrlEncode(f.name)).Append('=').Append(WebUtility.UrlEncode(Encoding.UTF8.GetString(f.data)));
                    }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    foreach (var f in fields)
                    {
                        string head = "--" + boundary + "\r\n";
                        if (f.fileName == null)
                            head += "Content-Type: " + f.mime + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"\r\n\r\n";
                        else
                            head += "Content-Disposition: form-data; name=\"" + f.name + "\"; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n";
                        byte[] hb = Encoding.UTF8.GetBytes(head);
                        ms.Write(hb, 0, hb.Length);
                        ms.Write(f.data, 0, f.data.Length);
                        ms.Write(new byte[] { 13, 10 }, 0, 2);
                    }
                    byte[] end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
                    ms.Write(end, 0, end.Length);
                    return ms.ToArray();
                }
            }
        }
    }
}
