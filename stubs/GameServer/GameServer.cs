// Stand-in for Brirofen's game server (HTTP on 127.0.0.1): a POST with form field `ty` is answered
// with <replies>/<ty>.json, a POST without it (a file upload) with <replies>/<last path segment>.json,
// or {"ty":"<ty>","cd":"-1"} when there is none; a GET answers the file of
// that path under the replies folder, else a blank PNG for an image path, else 404. Each request is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Brirofen.GameServer
{
    public class GameServerHost : IDisposable
    {
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        readonly HttpListener listener = new HttpListener();
        readonly string repliesFolder;
        public readonly List<Dictionary<string, string>> Requests = new List<Dictionary<string, string>>();
        public Action<string> Log = Console.WriteLine;
        public int Port { get; private set; }

        public GameServerHost(int port, string repliesFolder)
        {
            this.repliesFolder = repliesFolder;
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                try { Answer(context); } catch (Exception e) { Log("[GameServer] " + e.Message); }
                finally { context.Response.Close(); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/');
            byte[] body;
            if (request.HttpMethod == "POST")
            {
                byte[] raw;
                using (var ms = new MemoryStream()) { request.InputStream.CopyTo(ms); raw = ms.ToArray(); }
                var fields = ReadForm(raw, request.ContentType);
                fields["_path"] = path;
                lock (Requests) Requests.Add(fields);
                string ty = fields.TryGetValue("ty", out var t) ? t : string.Empty;
                var sb = new StringBuilder("[GameServer] POST /" + path);
                foreach (var kv in fields) if (kv.Key != "_path") sb.Append(' ').Append(kv.Key).Append('=').Append(kv.Value.Length > 80 ? kv.Value.Substring(0, 80) + "..." : kv.Value);
                Log(sb.ToString());
                string name = ty.Length > 0 ? ty : Path.GetFileName(path);
                string file = Path.Combine(repliesFolder, name + ".json");
                string reply = name.Length > 0 && File.Exists(file) ? File.ReadAllText(file) : "{\"ty\":\"" + ty + "\",\"cd\":\"-1\"}";
                body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json; charset=utf-8";
            }
            else
            {
                lock (Requests) Requests.Add(new Dictionary<string, string> { { "_path", path }, { "_get", "1" } });
                string file = Path.Combine(repliesFolder, path);
                string ext = Path.GetExtension(path).ToLowerInvariant();
                if (path.Length > 0 && File.Exists(file)) body = File.ReadAllBytes(file);
                else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") body = BlankPng;
                else { context.Response.StatusCode = 404; body = new byte[0]; }
                Log("[GameServer] GET /" + path + " " + context.Response.StatusCode);
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        // url-encoded or multipart/form-data fields (a raw body posted without its content type is recognised by its first line)
        static Dictionary<string, string> ReadForm(byte[] raw, string contentType)
        {
            var fields = new Dictionary<string, string>();
            string text = Encoding.UTF8.GetString(raw);
            string boundary = null;
            if (contentType != null && contentType.Contains("boundary="))
                boundary = contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            else if (text.StartsWith("--"))
                boundary = text.Substring(2, text.IndexOf('\r') - 2);
            if (boundary == null)
            {
                foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                    fields[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
                }
                return fields;
            }
            foreach (string part in text.Split("--" + boundary))
            {
                int head = part.IndexOf("\r\n\r\n");
                int name = part.IndexOf("name=\"");
                if (head < 0 || name < 0 || name > head) continue;
                string key = part.Substring(name + 6, part.IndexOf('"', name + 6) - name - 6);
                string value = part.Substring(head + 4);
                if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
                fields[key] = part.Substring(0, head).Contains("filename=") ? "<" + value.Length + " bytes>" : value;
            }
            return fields;
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "replies");
            using (var host = new GameServerHost(port, folder))
            {
                host.Start();
                Console.WriteLine("[GameServer] listening on http://127.0.0.1:" + port + "/ replies " + folder);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
