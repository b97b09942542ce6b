// Stand-in for UnityEngine.Resources and the asset types (TextAsset, Texture, Texture2D, Material, Shader, GUISkin,
// AssetBundle, ScriptableObject) of UnityEngine.dll: files under the Resources folder, placeholder prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExts = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly string[] imageExts = { ".png", ".jpg", ".jpeg" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            Type want = systemTypeInstance ?? typeof(Object);
            string file = FindFile(path);
            if (file != null)
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                Object asset = null;
                if (Array.IndexOf(imageExts, ext) >= 0 && want.IsAssignableFrom(typeof(Texture2D)))
                {
                    Texture2D tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(file));
                    asset = tex;
                }
                else if (want.IsAssignableFrom(typeof(TextAsset)) && Array.IndexOf(imageExts, ext) < 0)
                    asset = new TextAsset(File.ReadAllBytes(file));
                if (asset != null)
                {
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    return asset;
                }
            }
            string last = path.Replace('\\', '/');
            int slash = last.LastIndexOf('/');
            if (slash >= 0) last = last.Substring(slash + 1);
            if (want.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(want))
            {
                GameObject prefab = EngineLoop.Prefab(last);
                if (prefab != null)
                {
                    if (want.IsAssignableFrom(typeof(GameObject))) return prefab;
                    return prefab.GetComponent(want);
                }
            }
            // When no file or prefab is found, a Texture or Texture2D request still gets a blank
            // 2x2 texture named after the path. Unity's Resources.Load returns null in that case.
            if (want == typeof(Texture) || want == typeof(Texture2D))
                return new Texture2D(2, 2) { name = path };
            return null;
        }

        static string FindFile(string path)
        {
            string root = EngineLoop.ResourcesPath;
            if (string.IsNullOrEmpty(root)) return null;
            string full = Path.Combine(root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir) || name.Length == 0) return null;
            foreach (string f in Directory.GetFiles(dir))
            {
                string fn = Path.GetFileName(f);
                if (fn.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                // A name that includes the file's extension also matches here, while Unity's
                // Resources.Load expects the path without one.
                if (Path.GetFileNameWithoutExtension(fn) == name || fn == name) return f;
            }
            return null;
        }

        /// <summary>
        /// Nothing is unloaded here; the returned operation only stands in for Unity's, which frees
        /// assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }

        internal TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }

        public string text
        {
            get
            {
                int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, start, data.Length - start);
            }
        }

        public byte[] bytes { get { return data; } }

        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Keeps its image bytes and size (read from the PNG/JPEG header); pixels are not decoded.
    public class Texture2D : Texture
    {
        byte[] image;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || !ImageSize(data, out int w, out int h))
            {
                // The engine shows a red "?" 8x8 texture for data it cannot read.
                width = 8;
                height = 8;
                image = null;
                return false;
            }
            width = w;
            height = h;
            image = data;
            return true;
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }

        readonly Shader shader;
        public Texture mainTexture { get; set; }
    }

    public class GUISkin : ScriptableObject { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Invoke(so, "Awake");
            Invoke(so, "OnEnable");
            return so;
        }

        static void Invoke(ScriptableObject so, string name)
        {
            for (Type t = so.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                System.Reflection.MethodInfo m = t.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(so, null); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogEngineException(e.InnerException ?? e, so); }
                return;
            }
        }
    }

    // An asset bundle read as a zip archive of named files (the project's bundles are not rebuilt; any other data loads nothing).
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            AssetBundle b = new AssetBundle();
            try
            {
                using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(new MemoryStream(binary)))
                    foreach (System.IO.Compression.ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        using (Stream s = e.Open())
                        using (MemoryStream ms = new MemoryStream())
                        {
                            s.CopyTo(ms);
                            b.files[Path.GetFileNameWithoutExtension(e.FullName)] = ms.ToArray();
                            b.files[e.FullName] = ms.ToArray();
                        }
                    }
            }
            catch (Exception)
            {
                Debug.LogEngineError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
            return b;
        }

        public bool Contains(string name) { return files.ContainsKey(name); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public Object LoadAsset(string name, Type type)
        {
            if (!files.TryGetValue(name, out byte[] data)) return null;
            Object asset;
            if (type.IsAssignableFrom(typeof(Texture2D)) && type != typeof(Object))
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(data);
                asset = tex;
            }
            else if (type.IsAssignableFrom(typeof(TextAsset))) asset = new TextAsset(data);
            else return null;
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// unloadAllLoadedObjects is ignored: only the bundle's file table is emptied, and assets
        /// already loaded from it stay alive. In Unity, passing true also destroys those assets.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { files.Clear(); }
    }
}
