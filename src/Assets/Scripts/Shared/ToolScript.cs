/*
 * Runs one shared coroutine queue that fills NGUI textures, animated avatars, spine animations and
 * config files, either from a local cache under persistentDataPath or from the server. The public
 * Add methods only record a request, enqueue it and call StartDownload. DownloadLoop, running on
 * CoroutineProvider.sInstance, drains the five queues. It uses textureRequest and
 * animationHeadRequest to drop any result whose target has since been given a newer request.
 * Cached archives and configs are checked against the lowercase MD5 strings from GetMd5Value, and
 * downloaded archives are unpacked from the LZMA layout that CompressFileLZMA writes. The
 * remaining helpers stand alone: file IO, the image upload queues, time and number text, notice
 * text, object show/hide and lenient parsing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using SharpCompress.Compressors.LZMA;
using UnityEngine;

/// <summary>
/// 工具类：图片下载队列、文件读写、上传、格式化文字、物体显隐等公共方法
/// </summary>
public static class ToolScript
{
    /// <summary>
    /// 图片加载完成的回调
    /// </summary>
    public delegate void LoadFinishDelegate();

    //===============================================================================================================================
    // 图片下载队列

    // 等待从本地读取的图片
    private static List<LoadImageBaseInfoCalss> loadImageList = new List<LoadImageBaseInfoCalss>();
    /// <summary>
    /// Holds the cache path for each pending local read. DownloadLoop drops a queued entry whose
    /// path is no longer here, and CleanImageData clears this map together with loadImageList.
    /// </summary>
    private static Dictionary<LoadImageBaseInfoCalss, string> loadFilePath = new Dictionary<LoadImageBaseInfoCalss, string>();
    // 等待从服务器下载的图片
    private static List<DownloadImageBaseInfoCalss> downloadImageList = new List<DownloadImageBaseInfoCalss>();
    // 等待下载的配置文件
    private static List<DownloadConfigInfoClass> downloadConfigList = new List<DownloadConfigInfoClass>();
    /// <summary>
    /// Counts failures per config object. DownloadConfig requeues a failed config while its count
    /// is below 6, so one config gets at most seven attempts. The entry is removed on success or
    /// when the config is given up.
    /// </summary>
    private static Dictionary<DownloadConfigInfoClass, int> configDownloadNumber = new Dictionary<DownloadConfigInfoClass, int>();
    // 等待下载的动态头像
    private static List<LoadAnimationHeadInfoClass> animationHeadList = new List<LoadAnimationHeadInfoClass>();
    // 等待下载的spine动画
    private static List<LoadSpineInfoClass> spineList = new List<LoadSpineInfoClass>();
    // 每个图片组件最后一次请求的图片（列表复用时只显示最后一次请求的图）
    private static Dictionary<UITexture, string> textureRequest = new Dictionary<UITexture, string>();
    /// <summary>
    /// Plays the same role as textureRequest for animated avatars: it is keyed by controller, and
    /// the value is url + "|" + signId of the newest request.
    /// </summary>
    private static Dictionary<AnimationHeadController, string> animationHeadRequest = new Dictionary<AnimationHeadController, string>();
    // 每个图片组件加载完成后显示的子物体（默认图）
    private static Dictionary<UITexture, GameObject> textureChild = new Dictionary<UITexture, GameObject>();
    /// <summary>
    /// True while a DownloadLoop coroutine is running. StartDownload checks it so that only one
    /// loop drains the shared queues at a time, and DownloadLoop clears it once every queue is
    /// empty.
    /// </summary>
    private static bool isDownloading;

    /// <summary>
    /// 把图片加入下载队列：本地已有则直接读取，否则从服务器下载并保存到本地
    /// </summary>
    public static void AddTextureToDownloadList(UITexture texture, string url, DownloadImageType type = DownloadImageType.Thumbnail, bool makePrefactPixel = false, LoadFinishDelegate finishCallback = null, Texture2D defaultTexture = null)
    {
        // An empty signId means two requests for the same texture differ only by their cache path.
        AddTextureToDownloadList(texture, url, type, string.Empty, makePrefactPixel, finishCallback, defaultTexture);
    }

    public static void AddTextureToDownloadList(UITexture texture, string url, DownloadImageType type, string signId, bool makePrefactPixel = false, LoadFinishDelegate finishCallback = null, Texture2D defaultTexture = null)
    {
        // The cache path is the per-type folder plus the url's file name, so two urls ending in
        // the same file name share one cache file. For example "a/b/c.jpg?x=1" with type Thumbnail
        // maps to ".../ImageCache/Thumbnail/c.jpg".
        string fileName = string.IsNullOrEmpty(url) ? string.Empty : GetImagePath(type) + GetFileName(url);
        AddImage(texture, url, fileName, type, signId, makePrefactPixel, finishCallback, defaultTexture);
    }

    /// <summary>
    /// 下载用户头像，本地按"用户id_头像版本"保存
    /// </summary>
    public static void AddTextureToDownloadList(UITexture texture, string userId, string headUrl, string headVersion, DownloadImageType type, string signId = "", bool makePrefactPixel = false, LoadFinishDelegate finishCallback = null)
    {
        string fileName = string.Empty;
        if (!string.IsNullOrEmpty(headUrl))
        {
            // The cache name is built from the user id and head version rather than the url, so a
            // new headVersion misses the cache and forces a download. For example user "u1",
            // version "3" and a url ending in "x.png?t=1" give "u1_3.png" in the type folder.
            fileName = GetImagePath(type) + userId + "_" + headVersion + Path.GetExtension(GetFileName(headUrl));
        }
        // No default texture is passed on this path, so the widget keeps whatever it showed until
        // the avatar loads.
        AddImage(texture, headUrl, fileName, type, signId, makePrefactPixel, finishCallback, null);
    }

    /// <summary>
    /// 下载用户头像
    /// </summary>
    public static void AddTextureToDownloadList(UITexture texture, UserBaseInfo user, DownloadImageType type, string signId = "", bool makePrefactPixel = false, LoadFinishDelegate finishCallback = null)
    {
        // A null user returns before anything is touched, so the texture and its pending request
        // stay as they were.
        if (user == null)
        {
            return;
        }
        AddTextureToDownloadList(texture, user.uuId, user.headUrl, user.headVersion, type, signId, makePrefactPixel, finishCallback);
    }

    // url：服务器地址；fileName：本地缓存文件
    private static void AddImage(UITexture texture, string url, string fileName, DownloadImageType type, string signId, bool makePrefactPixel, LoadFinishDelegate finishCallback, Texture2D defaultTexture)
    {
        // The texture is the key of textureRequest, so a null texture cannot be queued.
        if (texture == null)
        {
            return;
        }
        if (defaultTexture != null)
        {
            // The default is shown at once, before any queued load, so a reused list cell stops
            // showing its previous image.
            texture.mainTexture = defaultTexture;
        }
        if (string.IsNullOrEmpty(url))
        {
            // Removing the request makes any queued read or download for this texture fail
            // IsNowRequest, so it is discarded.
            textureRequest.Remove(texture);
            return;
        }
        if (signId == null)
        {
            // Normalised so the stored key matches the one IsNowRequest later rebuilds from the
            // same signId.
            signId = string.Empty;
        }
        // Overwrites the texture's previous request, so only the newest fileName|signId pair is
        // applied when results arrive.
        textureRequest[texture] = fileName + "|" + signId;
        // A cached file goes to the local read queue, which DownloadLoop empties before any
        // network work; otherwise the image is queued for download.
        if (File.Exists(fileName))
        {
            LoadImageBaseInfoCalss load = new LoadImageBaseInfoCalss();
            load.texture = texture;
            load.ImageName = url;
            load.type = type;
            load.signId = signId;
            load.makePrefactPixel = makePrefactPixel;
            load.finishCallback = finishCallback;
            loadImageList.Add(load);
            // The local path is kept in loadFilePath, keyed by the load entry, and DownloadLoop
            // looks it up from there.
            loadFilePath[load] = fileName;
        }
        else
        {
            downloadImageList.Add(CreateDownloadInfo(texture, url, fileName, type, signId, makePrefactPixel, finishCallback));
        }
        // Starts the loop if it is idle; otherwise the running loop picks up the new entry on a
        // later pass.
        StartDownload();
    }

    /// <summary>
    /// Builds a network request. ImageName holds the url, which GetFullUrl completes at download
    /// time, and fileName is where the bytes are saved.
    /// </summary>
    private static DownloadImageBaseInfoCalss CreateDownloadInfo(UITexture texture, string url, string fileName, DownloadImageType type, string signId, bool makePrefactPixel, LoadFinishDelegate finishCallback)
    {
        DownloadImageBaseInfoCalss download = new DownloadImageBaseInfoCalss();
        download.fileName = fileName;
        download.texture = texture;
        download.ImageName = url;
        download.type = type;
        download.signId = signId;
        download.makePrefactPixel = makePrefactPixel;
        download.finishCallback = finishCallback;
        return download;
    }

    /// <summary>
    /// 下载动态头像（LZMA压缩的资源包）
    /// </summary>
    public static void AddTextureToDownloadList(AnimationHeadController target, ChangeUserBaseInfoHeadInfo info, string signId = "", bool playSingle = false)
    {
        // A missing target, info or url queues nothing and leaves any earlier request for the
        // target in place.
        if (target == null || info == null || string.IsNullOrEmpty(info.url))
        {
            return;
        }
        if (signId == null)
        {
            signId = string.Empty;
        }
        // Recorded before queueing, so a later call for the same controller replaces this key and
        // LoadAnimationHead then skips the older entry.
        animationHeadRequest[target] = info.url + "|" + signId;
        LoadAnimationHeadInfoClass load = new LoadAnimationHeadInfoClass();
        load.url = info.url;
        load.md5 = info.md5;
        load.md5Download = info.md5Download;
        // The MD5 of the unpacked file is checked only when info.md5 is present. md5Download is
        // checked separately, on the downloaded archive, in GetCompressedFile.
        load.needCheckMd5 = !string.IsNullOrEmpty(info.md5);
        // The unpacked bundle is stored under the url's base name with ".unity3d", and the raw
        // archive under the full name with ".download", both in the headBase folder. For example
        // "h/abc.zip" gives "abc.unity3d" and "abc.zip.download".
        load.filePath = GetImagePath(DownloadImageType.headBase) + Path.GetFileNameWithoutExtension(GetFileName(info.url)) + ".unity3d";
        load.fileDownloadPath = GetImagePath(DownloadImageType.headBase) + GetFileName(info.url) + ".download";
        load.signId = signId;
        load.target = target;
        load.playSingle = playSingle;
        animationHeadList.Add(load);
        StartDownload();
    }

    /// <summary>
    /// 下载图片，加载完成后显示图片组件的子物体（默认图）
    /// </summary>
    public static void AddTextureToDownloadListUsedTextureChild(UITexture texture, string url, DownloadImageType type, bool makePrefactPixel, bool useChild, LoadFinishDelegate finishCallback, Texture2D defaultTexture)
    {
        // Only the first child is used. It is hidden now and shown again by SetTexture once the
        // image is applied.
        if (texture != null && useChild && texture.transform.childCount > 0)
        {
            GameObject child = texture.transform.GetChild(0).gameObject;
            textureChild[texture] = child;
            DisActiveObj(child);
        }
        AddTextureToDownloadList(texture, url, type, string.Empty, makePrefactPixel, finishCallback, defaultTexture);
    }

    /// <summary>
    /// 加入配置文件下载队列：下载到downloadPath，md5一致后覆盖targetPath
    /// </summary>
    public static void AddConfigInfoToDownloadList(DownloadConfigInfoClass info)
    {
        // Without a url nothing is queued and nothing is reported back.
        if (info == null || string.IsNullOrEmpty(info.url))
        {
            return;
        }
        downloadConfigList.Add(info);
        StartDownload();
    }

    /// <summary>
    /// 加入spine动画下载队列，加载完成后在parent下创建动画，callback返回"ok"或错误信息
    /// </summary>
    public static void AddSpineToDownload(Transform parent, Vector3 scale, GameCrowBaseInfoClass info, string atlasName, bool isCloth, WindowManager.CallBackIn callback)
    {
        // Missing animation data or a missing atlas name fails at once with "error" instead of
        // being queued.
        if (info == null || string.IsNullOrEmpty(info.ani) || string.IsNullOrEmpty(atlasName))
        {
            if (callback != null)
            {
                callback("error");
            }
            return;
        }
        LoadSpineInfoClass load = new LoadSpineInfoClass();
        load.targetAtlasName = atlasName;
        load.isCloth = isCloth;
        load.Scale = scale;
        load.targetParent = parent;
        load.callback = callback;
        load.url = info.ani;
        load.md5 = info.aniMd5;
        load.md5Download = info.aniComMd5;
        // The "spine_" prefix keeps these files apart from animated avatars, which use the same
        // headBase folder and the same naming scheme.
        load.filePath = GetImagePath(DownloadImageType.headBase) + "spine_" + Path.GetFileNameWithoutExtension(GetFileName(info.ani)) + ".unity3d";
        load.fileDownloadPath = GetImagePath(DownloadImageType.headBase) + "spine_" + GetFileName(info.ani) + ".download";
        spineList.Add(load);
        StartDownload();
    }

    private static void StartDownload()
    {
        // With no coroutine host the queues keep their entries, and the next Add call tries to
        // start the loop again.
        if (isDownloading || CoroutineProvider.sInstance == null)
        {
            return;
        }
        isDownloading = true;
        CoroutineProvider.sInstance.StartCoroutine(DownloadLoop());
    }

    // 队列处理：先读本地图片，再逐个下载
    private static IEnumerator DownloadLoop()
    {
        // Each pass empties the local read queue, then handles at most one item from each network
        // queue, then waits a frame. Retries go to the back of their queue, so one failing item
        // does not stall the others. Items added while the loop runs are seen by this condition.
        while (loadImageList.Count > 0 || downloadImageList.Count > 0 || downloadConfigList.Count > 0 || animationHeadList.Count > 0 || spineList.Count > 0)
        {
            while (loadImageList.Count > 0)
            {
                LoadImageBaseInfoCalss load = loadImageList[0];
                loadImageList.RemoveAt(0);
                string path;
                // An entry whose path was cleared, for example by CleanImageData, is dropped.
                if (!loadFilePath.TryGetValue(load, out path))
                {
                    continue;
                }
                loadFilePath.Remove(load);
                // Stale reads, where the texture was destroyed or given another request, are
                // dropped without touching the file.
                if (IsNowRequest(load.texture, path, load.signId))
                {
                    Texture2D tex = ReadImage(path);
                    if (tex != null)
                    {
                        SetTexture(load.texture, tex, load.makePrefactPixel, load.finishCallback);
                    }
                    else
                    {
                        // 本地文件损坏，重新下载
                        downloadImageList.Add(CreateDownloadInfo(load.texture, load.ImageName, path, load.type, load.signId, load.makePrefactPixel, load.finishCallback));
                    }
                }
            }
            if (downloadImageList.Count > 0)
            {
                DownloadImageBaseInfoCalss download = downloadImageList[0];
                downloadImageList.RemoveAt(0);
                // Checked before the request, so a cell that has already moved on causes no
                // network traffic.
                if (IsNowRequest(download.texture, download.fileName, download.signId))
                {
                    WWW www = new WWW(GetFullUrl(download.ImageName));
                    // Waits for the WWW request to finish; the other queues are not processed in
                    // the meantime.
                    yield return www;
                    if (string.IsNullOrEmpty(www.error) && www.bytes != null && www.bytes.Length > 0)
                    {
                        // The bytes are cached even if the texture has moved on, so a later
                        // request for the same file is served from disk.
                        SaveBytes(download.fileName, www.bytes);
                        // Checked again because the texture may have been reused or destroyed
                        // during the download.
                        if (IsNowRequest(download.texture, download.fileName, download.signId))
                        {
                            // If the bytes do not decode, CreateTexture returns null and
                            // SetTexture does nothing; the file still stays in the cache.
                            SetTexture(download.texture, CreateTexture(www.bytes, download.fileName), download.makePrefactPixel, download.finishCallback);
                        }
                    }
                    else if (!download.OutMaxDownloadNumber())
                    {
                        // A failed download is requeued at the back while OutMaxDownloadNumber
                        // returns false.
                        downloadImageList.Add(download);
                    }
                    else
                    {
                        Debug.Log("图片下载失败：" + download.ImageName);
                    }
                }
            }
            if (downloadConfigList.Count > 0)
            {
                DownloadConfigInfoClass config = downloadConfigList[0];
                downloadConfigList.RemoveAt(0);
                // Yielding the nested enumerator makes the loop wait until DownloadConfig has
                // finished, including its own network wait; the head and spine steps below wait
                // the same way.
                yield return DownloadConfig(config);
            }
            if (animationHeadList.Count > 0)
            {
                LoadAnimationHeadInfoClass head = animationHeadList[0];
                animationHeadList.RemoveAt(0);
                yield return LoadAnimationHead(head);
            }
            if (spineList.Count > 0)
            {
                LoadSpineInfoClass spine = spineList[0];
                spineList.RemoveAt(0);
                yield return LoadSpine(spine);
            }
            yield return null;
        }
        isDownloading = false;
    }

    /// <summary>
    /// Downloads a config to downloadPath, checks it against config.md5 when one is given, and only
    /// then overwrites targetPath, so a download that fails the check never replaces the existing
    /// config. The url is used as given, without GetFullUrl.
    /// </summary>
    private static IEnumerator DownloadConfig(DownloadConfigInfoClass config)
    {
        // url: 服务器给的配置地址; 先下载到downloadPath, md5一致再放到targetPath
        WWW www = new WWW(config.url);
        yield return www;
        bool success = false;
        if (string.IsNullOrEmpty(www.error) && www.bytes != null)
        {
            SaveBytes(config.downloadPath, www.bytes);
            // GetMd5Value returns lowercase hex, so the expected value is lowered before
            // comparing. An empty md5 accepts the file without a check.
            if (string.IsNullOrEmpty(config.md5) || GetMd5Value(config.downloadPath) == config.md5.ToLower())
            {
                File.Copy(config.downloadPath, config.targetPath, true);
                success = true;
            }
            // The temporary file is removed whether the check passed or not.
            File.Delete(config.downloadPath);
        }
        if (!success)
        {
            int number;
            // TryGetValue leaves number at 0 on a first failure.
            configDownloadNumber.TryGetValue(config, out number);
            // Counts 0 through 5 requeue the config, so the seventh failure in a row is logged and
            // the config is dropped.
            if (number < 6)
            {
                configDownloadNumber[config] = number + 1;
                downloadConfigList.Add(config);
            }
            else
            {
                configDownloadNumber.Remove(config);
                Debug.Log("配置下载失败：" + config.url);
            }
        }
        else
        {
            configDownloadNumber.Remove(config);
        }
    }

    // 取得压缩的资源包：本地有且md5一致则直接用，否则下载、校验、解压
    private static IEnumerator GetCompressedFile(string url, string filePath, string downloadPath, string md5, string md5Download, bool needCheckMd5, List<bool> result)
    {
        // A cached bundle is reused when it exists and either no check is wanted or its MD5
        // matches; this path needs no network.
        if (File.Exists(filePath) && (!needCheckMd5 || string.IsNullOrEmpty(md5) || GetMd5Value(filePath) == md5.ToLower()))
        {
            // An iterator cannot take out parameters, so the outcome is reported by adding one
            // bool to the caller's result list. Every exit path adds exactly one.
            result.Add(true);
            yield break;
        }
        WWW www = new WWW(GetFullUrl(url));
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || www.bytes == null || www.bytes.Length == 0)
        {
            result.Add(false);
            yield break;
        }
        SaveBytes(downloadPath, www.bytes);
        // The archive itself is checked against md5Download before unpacking. A mismatch deletes
        // it and reports failure, so the caller can retry.
        if (!string.IsNullOrEmpty(md5Download) && GetMd5Value(downloadPath) != md5Download.ToLower())
        {
            File.Delete(downloadPath);
            result.Add(false);
            yield break;
        }
        // DecompressFileLZMA writes filePath only when unpacking succeeds.
        bool ok = DecompressFileLZMA(downloadPath, filePath);
        File.Delete(downloadPath);
        if (!ok)
        {
            // 不是压缩文件则原样保存
            SaveBytes(filePath, www.bytes);
        }
        // The final check hashes the unpacked, or raw, file against md5. With needCheckMd5 false
        // or no md5, any saved file counts as success.
        result.Add(!needCheckMd5 || string.IsNullOrEmpty(md5) || GetMd5Value(filePath) == md5.ToLower());
    }

    /// <summary>
    /// Loads an avatar bundle into the controller, but only while the controller exists and its
    /// newest request is this one. The check is made both before and after the fetch because the
    /// controller can be reused in the meantime.
    /// </summary>
    private static IEnumerator LoadAnimationHead(LoadAnimationHeadInfoClass head)
    {
        if (head.target == null || !IsNowAnimationHead(head))
        {
            yield break;
        }
        List<bool> result = new List<bool>();
        yield return GetCompressedFile(head.url, head.filePath, head.fileDownloadPath, head.md5, head.md5Download, head.needCheckMd5, result);
        if (result.Count > 0 && result[0])
        {
            if (head.target != null && IsNowAnimationHead(head))
            {
                AssetBundle bundle = LoadBundle(head.filePath);
                if (bundle != null)
                {
                    // Exceptions from the controller are logged, so the bundle is still unloaded
                    // and the shared loop keeps running.
                    try
                    {
                        head.target.SetInfo(new AnimationHeadInfoClass(bundle));
                        if (head.playSingle)
                        {
                            head.target.PlaySingle();
                        }
                        else
                        {
                            head.target.PlayMultiple();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                    // Unload(false) releases the bundle's file data but keeps the assets already
                    // loaded from it, which the controller now holds.
                    bundle.Unload(false);
                }
                // The callback runs after any successful fetch, even when the bundle itself failed
                // to load.
                if (head.callback != null)
                {
                    head.callback();
                }
            }
        }
        else if (!head.OutMaxDownloadNumber())
        {
            // A failed fetch is requeued while OutMaxDownloadNumber returns false; after that the
            // head is dropped with no callback.
            animationHeadList.Add(head);
        }
    }

    /// <summary>
    /// Fetches a spine bundle, instantiates CoroutineProvider.sInstance.spinePrefab under
    /// targetParent, and reports "ok" or "error" through the callback.
    /// </summary>
    private static IEnumerator LoadSpine(LoadSpineInfoClass spine)
    {
        List<bool> result = new List<bool>();
        yield return GetCompressedFile(spine.url, spine.filePath, spine.fileDownloadPath, spine.md5, spine.md5Download, !string.IsNullOrEmpty(spine.md5), result);
        if (result.Count > 0 && result[0])
        {
            // A parent destroyed during the download ends the load with no callback.
            if (spine.targetParent == null)
            {
                yield break;
            }
            AssetBundle bundle = LoadBundle(spine.filePath);
            if (bundle == null || CoroutineProvider.sInstance.spinePrefab == null)
            {
                if (spine.callback != null)
                {
                    spine.callback("error");
                }
                yield break;
            }
            // CreateObj receives the atlas name along with the prefab and the parent.
            GameObject obj = CoroutineProvider.sInstance.CreateObj(CoroutineProvider.sInstance.spinePrefab, spine.targetParent, spine.targetAtlasName);
            obj.transform.localScale = spine.Scale;
            SpineController node = obj.GetComponent<SpineController>();
            if (node != null)
            {
                // The bundle is handed to SpineController and is not unloaded here.
                node.SetInfo(bundle, spine.targetAtlasName, spine.isCloth);
            }
            if (spine.callback != null)
            {
                spine.callback("ok");
            }
        }
        else if (!spine.OutMaxDownloadNumber())
        {
            // Retries go to the back of spineList; once OutMaxDownloadNumber returns true the
            // callback gets "error".
            spineList.Add(spine);
        }
        else if (spine.callback != null)
        {
            spine.callback("error");
        }
    }

    /// <summary>
    /// Reads the whole file into memory and loads the bundle from those bytes. Any read or load
    /// exception is logged and returns null, which callers treat as a failed load.
    /// </summary>
    private static AssetBundle LoadBundle(string path)
    {
        try
        {
            return AssetBundle.LoadFromMemory(File.ReadAllBytes(path));
        }
        catch (Exception e)
        {
            Debug.Log("资源包读取失败：" + path + " " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// A result applies only while its texture is alive and its stored request equals fileName +
    /// "|" + signId. For example, after a cell asks for a.jpg and then b.jpg, the queued a.jpg
    /// entry no longer matches and is discarded. A destroyed UITexture compares equal to null
    /// through Unity's overloaded operator, so it fails here too.
    /// </summary>
    private static bool IsNowRequest(UITexture texture, string fileName, string signId)
    {
        if (texture == null)
        {
            return false;
        }
        string request;
        return textureRequest.TryGetValue(texture, out request) && request == fileName + "|" + signId;
    }

    private static bool IsNowAnimationHead(LoadAnimationHeadInfoClass head)
    {
        string request;
        // Callers check head.target for null first, since a null key makes Dictionary lookups
        // throw.
        return animationHeadRequest.TryGetValue(head.target, out request) && request == head.url + "|" + head.signId;
    }

    /// <summary>
    /// Applies a loaded texture, optionally sizes the widget to the image with MakePixelPerfect,
    /// shows the child registered by AddTextureToDownloadListUsedTextureChild, then runs the
    /// callback.
    /// </summary>
    private static void SetTexture(UITexture texture, Texture2D tex, bool makePrefactPixel, LoadFinishDelegate finishCallback)
    {
        if (texture == null || tex == null)
        {
            return;
        }
        texture.mainTexture = tex;
        if (makePrefactPixel)
        {
            texture.MakePixelPerfect();
        }
        GameObject child;
        if (textureChild.TryGetValue(texture, out child))
        {
            // The child entry is used once and removed, so a later request made without useChild
            // does not reveal it.
            textureChild.Remove(texture);
            if (child != null)
            {
                ActiveObj(child);
            }
        }
        if (finishCallback != null)
        {
            // The callback is guarded so that a throwing callback cannot abort the shared
            // DownloadLoop coroutine.
            try
            {
                finishCallback();
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }

    private static string GetFullUrl(string url)
    {
        // Urls starting with "http" or "file:" pass through unchanged; anything else is treated as
        // relative to AllTempData.sInstance.downloadImageUrl.
        if (url.StartsWith("http") || url.StartsWith("file:"))
        {
            return url;
        }
        return AllTempData.sInstance.downloadImageUrl + url;
    }

    private static Texture2D CreateTexture(byte[] bytes, string path)
    {
        // The 2x2 size is only a placeholder: LoadImage replaces it with the decoded image's size.
        // A false return, meaning the bytes are not a decodable image, yields null.
        Texture2D tex = new Texture2D(2, 2);
        tex.name = Path.GetFileName(path);
        if (!tex.LoadImage(bytes))
        {
            return null;
        }
        return tex;
    }

    /// <summary>
    /// Creates the parent folder when needed. Write errors are logged and swallowed, so this call
    /// itself never throws.
    /// </summary>
    private static void SaveBytes(string path, byte[] bytes)
    {
        try
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllBytes(path, bytes);
        }
        catch (Exception e)
        {
            Debug.Log("保存文件失败：" + path + " " + e.Message);
        }
    }

    /// <summary>
    /// 读取Resources里的图片
    /// </summary>
    public static Texture2D GetImage(string name)
    {
        // The name is relative to Resources/Texture/ImageFile and carries no extension; a missing
        // asset returns null.
        return Resources.Load("Texture/ImageFile/" + name, typeof(Texture2D)) as Texture2D;
    }

    /// <summary>
    /// 图片缓存文件夹（每种图片一个子文件夹）
    /// </summary>
    public static string GetImagePath(DownloadImageType type)
    {
        // The folder name is the enum name, for example Thumbnail gives
        // ".../ImageCache/Thumbnail/". The folder is created on any call where it is missing, so
        // the returned path can be written to at once.
        string path = GetImageRootPath() + type.ToString() + "/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        return path;
    }

    private static string GetImageRootPath()
    {
        return Application.persistentDataPath + "/ImageCache/";
    }

    /// <summary>
    /// 读取本地图片，不存在返回null
    /// </summary>
    public static Texture2D ReadImage(string path)
    {
        // Returns null both for a missing file and for bytes that do not decode.
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return null;
        }
        return CreateTexture(File.ReadAllBytes(path), path);
    }

    /// <summary>
    /// 清理图片缓存
    /// </summary>
    public static void CleanImageData(WindowManager.CallBack callback)
    {
        // Only the two local-read collections and the image download queue are cleared; config,
        // avatar and spine queues keep their entries.
        loadImageList.Clear();
        loadFilePath.Clear();
        downloadImageList.Clear();
        string root = GetImageRootPath();
        if (Directory.Exists(root))
        {
            // Files that raise IOException on delete are skipped, so the rest are still removed.
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                }
            }
        }
        CleanMemery();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 图片缓存大小，如"12.34M"
    /// </summary>
    public static string CheckFolderSize()
    {
        // Sums every file under the cache root, subfolders included. For example 12,939,428 bytes
        // divided by 1024 twice is 12.34, giving "12.34M".
        long size = 0;
        string root = GetImageRootPath();
        if (Directory.Exists(root))
        {
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                size += new FileInfo(file).Length;
            }
        }
        return (size / 1024f / 1024f).ToString("0.00") + "M";
    }

    /// <summary>
    /// 释放不用的资源
    /// </summary>
    public static void CleanMemery()
    {
        // Destroyed textures compare equal to null, so their stale entries are collected first and
        // removed after the loop, because removing keys while enumerating a Dictionary throws.
        List<UITexture> removeList = new List<UITexture>();
        foreach (UITexture texture in textureRequest.Keys)
        {
            if (texture == null)
            {
                removeList.Add(texture);
            }
        }
        foreach (UITexture texture in removeList)
        {
            textureRequest.Remove(texture);
            textureChild.Remove(texture);
        }
        // Frees assets no longer referenced, such as textures replaced on reused widgets, then
        // forces a garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    //===============================================================================================================================
    // 列表总高度（各条目WidgetSize之和）

    public static int GetAllSize(List<CardSampleInfoClass> list) { return SumSize(list, x => x.WidgetSize); }

    /// <summary>
    /// A null table is passed on as a null collection, which SumSize counts as 0.
    /// </summary>
    public static int GetAllSize(Dictionary<string, CardSampleInfoClass> table) { return SumSize(table == null ? null : table.Values, x => x.WidgetSize); }

    public static int GetAllSize(List<UserBaseInfo> list) { return SumSize(list, x => x.WidgetSize); }

    public static int GetAllSize(List<NoticeInfoClass> list) { return SumSize(list, x => x.WidgetSize); }

    public static int GetAllSize(List<ReplyInfoClass> list) { return SumSize(list, x => x.WidgetSize); }

    public static int GetAllSize(ReplyInfoClass floor) { return floor == null ? 0 : floor.WidgetSize; }

    public static int GetAllSize(List<OrderInfoClass> list) { return SumSize(list, x => x.WidgetSize); }

    public static int GetAllSize(List<LetterInfoClass> list) { return SumSize(list, x => x.WidgetSize); }

    public static int GetAllSize(List<BuyCardItemInfo> list) { return SumSize(list, x => x.WidgetSize); }

    /// <summary>
    /// Adds the selected size of each item in order; a null list gives 0.
    /// </summary>
    static int SumSize<T>(IEnumerable<T> list, Func<T, int> size)
    {
        int sum = 0;
        if (list != null)
        {
            foreach (T item in list)
            {
                sum += size(item);
            }
        }
        return sum;
    }

    //===============================================================================================================================
    // 文件

    /// <summary>
    /// 读取文本文件，不存在返回空字符串
    /// </summary>
    public static string ReadText(string path)
    {
        // A missing file gives an empty string rather than null, so callers can parse the result
        // directly.
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return string.Empty;
        }
        return File.ReadAllText(path);
    }

    /// <summary>
    /// 写文本文件，isCover为true时覆盖，否则追加
    /// </summary>
    public static void WriteText(string path, string info, bool isCover)
    {
        // The parent folder is created first, so both overwriting and appending work on a fresh
        // path.
        string folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        if (isCover)
        {
            File.WriteAllText(path, info);
        }
        else
        {
            File.AppendAllText(path, info);
        }
    }

    /// <summary>
    /// 文件夹里的文件（不含.meta与.DS_Store）
    /// </summary>
    public static List<FileInfo> GetFileList(string path)
    {
        List<FileInfo> list = new List<FileInfo>();
        if (!Directory.Exists(path))
        {
            return list;
        }
        foreach (FileInfo file in new DirectoryInfo(path).GetFiles())
        {
            // Leaves out Unity .meta files and .DS_Store entries; only files directly in the
            // folder are listed, not those in subfolders.
            if (file.Name != ".DS_Store" && file.Extension != ".meta")
            {
                list.Add(file);
            }
        }
        return list;
    }

    /// <summary>
    /// 地址里的文件名，如"http://a/b/c.jpg?x=1"得到"c.jpg"
    /// </summary>
    public static string GetFileName(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return string.Empty;
        }
        // The query string is cut first, so text after '?' is never taken as part of the name.
        int index = url.IndexOf('?');
        if (index >= 0)
        {
            url = url.Substring(0, index);
        }
        // Both slash kinds count as separators; a string without either is returned whole.
        index = url.LastIndexOfAny(new char[] { '/', '\\' });
        return index >= 0 ? url.Substring(index + 1) : url;
    }

    /// <summary>
    /// 删除文件夹里的所有文件，keepList里的文件名除外
    /// </summary>
    public static void DeleteAllFileName(string path, List<string> keepList)
    {
        // A missing folder is created empty, which leaves nothing to delete.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
            return;
        }
        foreach (string file in Directory.GetFiles(path))
        {
            // keepList holds bare file names, compared with Path.GetFileName. A null list deletes
            // every top-level file, and subfolders are not touched.
            if (keepList == null || !keepList.Contains(Path.GetFileName(file)))
            {
                File.Delete(file);
            }
        }
    }

    /// <summary>
    /// 文件的md5（小写十六进制），文件不存在时返回空字符串
    /// </summary>
    public static string GetMd5Value(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return string.Empty;
        }
        // Hashes the file as a stream rather than reading it into memory. Each byte becomes two
        // lowercase hex digits, so the result is 32 characters; callers lower the expected value
        // before comparing.
        using (MD5 md5 = MD5.Create())
        using (FileStream stream = File.OpenRead(path))
        {
            byte[] hash = md5.ComputeHash(stream);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// LZMA压缩：5字节属性 + 8字节原长度 + 压缩数据
    /// </summary>
    public static void CompressFileLZMA(string inFile, string outFile)
    {
        string folder = Path.GetDirectoryName(outFile);
        if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        using (FileStream input = File.OpenRead(inFile))
        using (FileStream output = new FileStream(outFile, FileMode.Create))
        {
            // The compressed bytes are buffered because the LzmaStream has to be disposed, which
            // flushes its last bytes, before the data can be copied out behind the header.
            using (MemoryStream data = new MemoryStream())
            {
                using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, data))
                {
                    // These are the 5 coder property bytes that DecompressFileLZMA reads back
                    // first.
                    byte[] properties = lzma.Properties;
                    output.Write(properties, 0, properties.Length);
                    // Writes the original length as an 8-byte long, in BitConverter's machine byte
                    // order, so the decoder knows where its output ends.
                    output.Write(BitConverter.GetBytes(input.Length), 0, 8);
                    input.CopyTo(lzma);
                }
                byte[] compressed = data.ToArray();
                output.Write(compressed, 0, compressed.Length);
            }
        }
    }

    // LZMA解压（CompressFileLZMA的格式），不是该格式返回false
    private static bool DecompressFileLZMA(string inFile, string outFile)
    {
        // Any exception while reading or decoding is reported as false, which GetCompressedFile
        // takes to mean the download was not compressed.
        try
        {
            using (FileStream input = File.OpenRead(inFile))
            {
                // 13 bytes are the 5 property bytes plus the 8-byte length written by
                // CompressFileLZMA, so shorter input cannot be in that format.
                if (input.Length < 13)
                {
                    return false;
                }
                byte[] properties = new byte[5];
                input.Read(properties, 0, 5);
                byte[] lengthBytes = new byte[8];
                input.Read(lengthBytes, 0, 8);
                long length = BitConverter.ToInt64(lengthBytes, 0);
                if (length < 0)
                {
                    return false;
                }
                // The compressed size is the file length minus that 13-byte header.
                using (LzmaStream lzma = new LzmaStream(properties, input, input.Length - 13, length))
                using (MemoryStream output = new MemoryStream())
                {
                    lzma.CopyTo(output);
                    // A length mismatch means the input was not in this format, so nothing is
                    // written.
                    if (output.Length != length)
                    {
                        return false;
                    }
                    // The output is built in memory and written only after the length check
                    // passes.
                    SaveBytes(outFile, output.ToArray());
                }
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    //===============================================================================================================================
    // 上传

    // 等待上传的帖子图片路径 / 已上传的图片地址
    public static List<string> waitUploadImagePathArray = new List<string>();
    public static List<string> uploadImageUrlArray = new List<string>();
    // 等待上传的故事图片路径 / 已上传的故事图片（文件名 -> 地址）
    public static List<string> waitUploadStoryImagePathArray = new List<string>();
    public static Dictionary<string, string> uploadStoryImageUrlArray = new Dictionary<string, string>();

    /// <summary>
    /// 上传一张图片，type："0"帖子图片，"1"故事图片：放入对应的等待列表，由CoroutineProvider.uploadImage依次上传；路径无效时callback返回空
    /// </summary>
    public static void UpLoadImage(string path, string type, WindowManager.CallBackIn callback)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            if (callback != null)
            {
                callback(string.Empty);
            }
            return;
        }
        // Any type other than "1" is treated as a post image.
        if (type == "1")
        {
            waitUploadStoryImagePathArray.Add(path);
        }
        else
        {
            waitUploadImagePathArray.Add(path);
        }
        TryUploadImage();
    }

    /// <summary>
    /// 上传等待列表里的下一张图片（失败的会回到等待列表）
    /// </summary>
    public static void TryUploadImage()
    {
        if (CoroutineProvider.sInstance == null)
        {
            return;
        }
        // Post images are taken before story images. Each call starts at most one upload
        // coroutine, so this has to be called again to start the next one.
        if (waitUploadImagePathArray.Count > 0)
        {
            string path = waitUploadImagePathArray[0];
            waitUploadImagePathArray.RemoveAt(0);
            CoroutineProvider.sInstance.StartCoroutine(CoroutineProvider.sInstance.uploadImage(path, "0"));
        }
        else if (waitUploadStoryImagePathArray.Count > 0)
        {
            string path = waitUploadStoryImagePathArray[0];
            waitUploadStoryImagePathArray.RemoveAt(0);
            CoroutineProvider.sInstance.StartCoroutine(CoroutineProvider.sInstance.uploadImage(path, "1"));
        }
    }

    /// <summary>
    /// 下载分享图片到本地，callback返回本地路径（失败返回"-1"）
    /// </summary>
    public static IEnumerator DownLoadShareImage(string url, string fileName, WindowManager.CallBackIn callback)
    {
        // Share images are cached under persistentDataPath/share by fileName, and an existing file
        // is passed to the callback without a download. As an iterator, this does nothing until it
        // is started as a coroutine.
        string path = Application.persistentDataPath + "/share/" + fileName;
        if (!File.Exists(path))
        {
            WWW www = new WWW(GetFullUrl(url));
            yield return www;
            if (!string.IsNullOrEmpty(www.error) || www.bytes == null)
            {
                Debug.Log("分享图片下载失败：" + url);
                if (callback != null)
                {
                    callback("-1");
                }
                yield break;
            }
            SaveBytes(path, www.bytes);
        }
        if (callback != null)
        {
            callback(path);
        }
    }

    //===============================================================================================================================
    // 格式化

    /// <summary>
    /// 等待时间，如"30秒"、"2分5秒"
    /// </summary>
    public static string GetTimeFormat(float seconds)
    {
        // Rounds up so that a fraction of a second still shows. For example 125.3 becomes 126 and
        // "2分6秒". 3725 gives "1小时2分", since seconds are dropped once hours show. Negative input
        // shows "0秒".
        int value = Mathf.CeilToInt(seconds);
        if (value < 0)
        {
            value = 0;
        }
        if (value < 60)
        {
            return value + "秒";
        }
        if (value < 3600)
        {
            return (value / 60) + "分" + (value % 60 > 0 ? (value % 60) + "秒" : string.Empty);
        }
        return (value / 3600) + "小时" + (value % 3600 / 60 > 0 ? (value % 3600 / 60) + "分" : string.Empty);
    }

    /// <summary>
    /// 消息时间：今天"HH:mm"，昨天"昨天 HH:mm"，今年"MM-dd"，更早"yyyy-MM-dd"；showTime为true时日期后加"HH:mm"
    /// </summary>
    public static string GetTimeFormat(DateTime time, bool showTime = false)
    {
        // Today and yesterday always include the time, whatever showTime says; the flag only adds
        // the time to the two date forms.
        DateTime now = DateTime.Now;
        string timeStr = showTime ? " " + time.ToString("HH:mm") : string.Empty;
        if (time.Date == now.Date)
        {
            return time.ToString("HH:mm");
        }
        if (time.Date == now.Date.AddDays(-1))
        {
            return "昨天 " + time.ToString("HH:mm");
        }
        if (time.Year == now.Year)
        {
            return time.ToString("MM-dd") + timeStr;
        }
        return time.ToString("yyyy-MM-dd") + timeStr;
    }

    /// <summary>
    /// 发布时间距今："刚刚"、"X分钟前"、"X小时前"、"X天前"，更早为日期"MM-dd"（showYear为true时"yyyy-MM-dd"），maxDay天以上显示日期
    /// </summary>
    public static string GetSubNowTimeFormat(DateTime time, bool showYear = false, int maxDay = 1)
    {
        // A time in the future gives a negative span and falls into "刚刚".
        TimeSpan sub = DateTime.Now - time;
        if (sub.TotalMinutes < 1)
        {
            return "刚刚";
        }
        if (sub.TotalHours < 1)
        {
            return (int)sub.TotalMinutes + "分钟前";
        }
        if (sub.TotalDays < 1)
        {
            return (int)sub.TotalHours + "小时前";
        }
        // With the default maxDay of 1 this branch never runs, so anything a day or older shows a
        // date. With maxDay 3, a span of 2.5 days gives "2天前".
        if (sub.TotalDays < maxDay)
        {
            return (int)sub.TotalDays + "天前";
        }
        // Dates from another year always include the year.
        if (showYear || time.Year != DateTime.Now.Year)
        {
            return time.ToString("yyyy-MM-dd");
        }
        return time.ToString("MM-dd");
    }

    /// <summary>
    /// 距结束的剩余时间，如"3天5小时"；unitNumber为显示的单位个数，showSecond为true时可显示到秒；已结束为"已结束"
    /// </summary>
    public static string GetNowSubTimeFormat(DateTime endTime, bool showSecond = true, int unitNumber = 2)
    {
        TimeSpan sub = endTime - DateTime.Now;
        if (sub.TotalSeconds <= 0)
        {
            return "已结束";
        }
        List<string> parts = new List<string>();
        // Days, then hours, minutes and seconds of the span. Days is not capped, so the hours part
        // always stays under 24.
        int[] values = { sub.Days, sub.Hours, sub.Minutes, sub.Seconds };
        string[] units = { "天", "小时", "分", "秒" };
        int count = showSecond ? 4 : 3;
        // Leading zero units are skipped, but once a non-zero unit is found the zeros after it are
        // kept, up to unitNumber units and at least one. For example 3 days 5 hours gives "3天5小时",
        // and 2 hours 0 minutes 30 seconds gives "2小时0分".
        for (int i = 0; i < count && parts.Count < Math.Max(1, unitNumber); i++)
        {
            if (values[i] > 0 || parts.Count > 0)
            {
                parts.Add(values[i] + units[i]);
            }
        }
        if (parts.Count == 0)
        {
            // Reached when every listed unit is zero. Without seconds, a span under a minute shows
            // "1分"; with seconds, a span under one second shows "0秒".
            return showSecond ? sub.Seconds + "秒" : "1分";
        }
        return string.Join(string.Empty, parts.ToArray());
    }

    /// <summary>
    /// 秒表：距结束的剩余时间"HH:mm:ss.ff"，subTime为服务器与本机的时间差
    /// </summary>
    public static string GetNowSubTimeFormatSubAndMilliseconds(TimeSpan subTime, DateTime endTime)
    {
        // Adding subTime to the local clock gives server time. TotalHours is used so that spans
        // over a day are not wrapped, for example 1 day 2 hours shows "26:", and milliseconds
        // divided by 10 give hundredths.
        TimeSpan sub = endTime - (DateTime.Now + subTime);
        if (sub.TotalMilliseconds <= 0)
        {
            return "00:00:00.00";
        }
        return ((int)sub.TotalHours).ToString("00") + ":" + sub.Minutes.ToString("00") + ":" + sub.Seconds.ToString("00") + "." + (sub.Milliseconds / 10).ToString("00");
    }

    /// <summary>
    /// 数字显示：一万以上为"1.2万"，一亿以上为"1.2亿"
    /// </summary>
    public static string FormatNumber(int number)
    {
        // The larger unit is tested first, so 150000000 gives "1.5亿" rather than a count of 万.
        if (number >= 100000000)
        {
            return TrimDecimal(number / 100000000f) + "亿";
        }
        if (number >= 10000)
        {
            return TrimDecimal(number / 10000f) + "万";
        }
        return number.ToString();
    }

    /// <summary>
    /// 列表里的简短数字：一万以上为"1.2万"（showDecimal为false时"1万"），负数为0
    /// </summary>
    public static string GetSampleNumber(int number, bool showDecimal = true)
    {
        // Negative counts show as "0".
        if (number < 0)
        {
            number = 0;
        }
        if (number >= 10000)
        {
            float value = number / 10000f;
            // Without decimals the value is truncated, so 19999 gives "1万".
            return (showDecimal ? TrimDecimal(value) : ((int)value).ToString()) + "万";
        }
        return number.ToString();
    }

    private static string TrimDecimal(float value)
    {
        // Rounds down to one decimal and drops a trailing ".0". For example 12.3456 gives "12.3"
        // and 3.0 gives "3", so 123456 formats as "12.3万" and a value is never rounded up.
        return (Mathf.Floor(value * 10f) / 10f).ToString("0.#");
    }

    /// <summary>
    /// 字符串里的数字部分，如"item12"得到"12"
    /// </summary>
    public static string GetNumberString(string str)
    {
        // Keeps only the ASCII digits, in order, so "a1b2" gives "12". The result can be empty,
        // and GetImageWOrH then returns its default.
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            if (c >= '0' && c <= '9')
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 字符串转整数，失败返回defaultValue
    /// </summary>
    public static int GetImageWOrH(this string str, int defaultValue = 0)
    {
        // Tries an integer first, then an invariant-culture decimal truncated toward zero, so
        // "12.7" gives 12 and "-3.9" gives -3. Null, empty or non-numeric text gives defaultValue.
        if (string.IsNullOrEmpty(str))
        {
            return defaultValue;
        }
        int value;
        if (int.TryParse(str.Trim(), out value))
        {
            return value;
        }
        double doubleValue;
        if (double.TryParse(str.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out doubleValue))
        {
            return (int)doubleValue;
        }
        return defaultValue;
    }

    /// <summary>
    /// 字符串转小数，失败返回defaultValue
    /// </summary>
    public static float GetImageWOrHFloat(this string str, float defaultValue = 0f)
    {
        float value;
        // Parsed with the invariant culture, so "1.5" reads the same whatever the device's locale.
        if (!string.IsNullOrEmpty(str) && float.TryParse(str.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// 通知标题
    /// </summary>
    public static string GetNoticeTitle(NoticeInfoClass info)
    {
        // Listed notice types get fixed titles; any other type falls back to the title field as
        // received.
        switch (info.type)
        {
            case NoticeType.crowdfundingChance:
                return "众筹抽奖机会";
            case NoticeType.crowdfundingWiner:
                return "众筹中奖通知";
            case NoticeType.candidatesWiner:
                return "征集获奖通知";
            case NoticeType.inviteResult:
                return "邀请成功";
            case NoticeType.buyGold:
                return "购买金币成功";
            case NoticeType.replyCard:
            case NoticeType.replyFloorCard:
                return "回帖通知";
            case NoticeType.buyCardSuccess:
                return "购买成功";
            default:
                return info.title;
        }
    }

    /// <summary>
    /// 通知内容
    /// </summary>
    public static string GetNoticeInfo(NoticeInfoClass info)
    {
        // The fixed texts use title, info, number and gold differently per type. For example,
        // title is the crowdfunding name in crowdfunding notices but a user name in invite and
        // reply notices. Any other type shows info as received.
        switch (info.type)
        {
            case NoticeType.crowdfundingChance:
                return "您参与的众筹《" + info.title + "》获得了" + info.number + "次抽奖机会。";
            case NoticeType.crowdfundingWiner:
                return "恭喜您在众筹《" + info.title + "》中中奖！";
            case NoticeType.candidatesWiner:
                return "恭喜您的作品在征集《" + info.title + "》中获奖！";
            case NoticeType.inviteResult:
                return "用户“" + info.title + "”接受了您的邀请，奖励您" + info.gold + "金币。";
            case NoticeType.buyGold:
                return "您购买的" + info.gold + "金币已到帐";
            case NoticeType.replyCard:
                return "用户“" + info.title + "”承包了您的帖子《" + info.info + "》的第" + info.number + "楼。";
            case NoticeType.replyFloorCard:
                return "您承包的《" + info.info + "》的第" + info.number + "楼被“" + info.title + "”吐槽了。";
            case NoticeType.buyCardSuccess:
                return "您已成功购买《" + info.title + "》。";
            default:
                return info.info;
        }
    }

    private static string[] storyRewardTitles = { "写得好，赏！", "喜欢就打赏一下吧~", "赏几个咸钱，鼓励一下作者" };
    private static string[] cardRewardTitles = { "帖子写得好，赏！", "喜欢就打赏一下楼主吧~", "赏几个咸钱，鼓励一下楼主" };

    /// <summary>
    /// 故事打赏栏的标题（随机）
    /// </summary>
    public static string GetStoryRewardTitle()
    {
        // The int overload of Random.Range excludes its upper bound, so each index from 0 to
        // Length-1 can be picked.
        return storyRewardTitles[UnityEngine.Random.Range(0, storyRewardTitles.Length)];
    }

    /// <summary>
    /// 帖子打赏栏的标题（随机）
    /// </summary>
    public static string GetCardRewardTitle()
    {
        return cardRewardTitles[UnityEngine.Random.Range(0, cardRewardTitles.Length)];
    }

    private static bool IsMe(UserBaseInfo info)
    {
        // Compares against the logged-in user's uuId; a null user counts as someone else.
        return info != null && info.uuId == MyUserInfoManager.sInstance.uuId;
    }

    public static string GetFansTitleNumber(UserBaseInfo info)
    {
        return IsMe(info) ? "我的粉丝" : "TA的粉丝";
    }

    public static string GetFansUserNumber(UserBaseInfo info)
    {
        // A null user shows "(0)"; large counts go through FormatNumber, for example "(1.2万)".
        return "(" + FormatNumber(info == null ? 0 : info.FansNumber) + ")";
    }

    public static string GetFollowTitleNumber(UserBaseInfo info)
    {
        return IsMe(info) ? "我的关注" : "TA的关注";
    }

    public static string GetFollowUserNumber(UserBaseInfo info)
    {
        return "(" + FormatNumber(info == null ? 0 : info.CareNumber) + ")";
    }

    /// <summary>
    /// 用户身份标识的图片名
    /// </summary>
    public static string GetUserTypeSpriteName(UserType type, string userKind)
    {
        switch (type)
        {
            case UserType.official:
                return "icon_official";
            case UserType.kol:
                return "icon_kol_" + userKind;
            case UserType.normal:
                // For normal users, an empty kind or "0" uses the common icon; any other kind
                // selects an icon named after it.
                return userKind == "0" || string.IsNullOrEmpty(userKind) ? "icon_cm" : "icon_normal_" + userKind;
            default:
                return "ty_transparency";
        }
    }

    /// <summary>
    /// 服务器的用户类型（"0"普通，"1"大咖，"2"官方）
    /// </summary>
    public static string GetUserTypeSpriteName(string type, string userKind)
    {
        // The parsed server value is shifted by one before the cast, so "0" maps to the UserType
        // whose value is 1. Unparseable text also parses to 0 and gets the same mapping.
        return GetUserTypeSpriteName((UserType)(type.GetImageWOrH(0) + 1), userKind);
    }

    /// <summary>
    /// 分享内容里的阅读数与喜欢数
    /// </summary>
    public static string GetShareLikeAndReadInfo(string readNumber, string likeNumber)
    {
        // Both counts are parsed leniently and shortened; for example "12345" and "20" give "阅读
        // 1.2万  喜欢 20".
        return "阅读 " + GetSampleNumber(readNumber.GetImageWOrH(0)) + "  喜欢 " + GetSampleNumber(likeNumber.GetImageWOrH(0));
    }

    //===============================================================================================================================
    // 物体

    public static void ActiveObj(this GameObject obj)
    {
        // A null or destroyed object is ignored, and SetActive is skipped when the object is
        // already in the wanted state.
        if (obj != null && !obj.activeSelf)
        {
            obj.SetActive(true);
        }
    }

    public static void ActiveObj(this List<GameObject> list)
    {
        // A null list is treated as empty; the same holds for the hiding overload below.
        for (int i = 0; list != null && i < list.Count; i++)
        {
            ActiveObj(list[i]);
        }
    }

    public static void DisActiveObj(this GameObject obj)
    {
        if (obj != null && obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    public static void DisActiveObj(this List<GameObject> list)
    {
        for (int i = 0; list != null && i < list.Count; i++)
        {
            DisActiveObj(list[i]);
        }
    }

    public static void DestoryGameobjectList(GameObject obj)
    {
        if (obj != null)
        {
            NGUITools.Destroy(obj);
        }
    }

    public static void DestoryGameobjectList(List<GameObject> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            DestoryGameobjectList(list[i]);
        }
        // The list is cleared after destroying, so it holds no references to destroyed objects.
        list.Clear();
    }

    /// <summary>
    /// Destroys the GameObject of each component, skips null entries, and returns the same list,
    /// now empty; a null list is returned as null.
    /// </summary>
    public static List<T> DestoryGameobjectList<T>(List<T> list) where T : Component
    {
        if (list == null)
        {
            return list;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                DestoryGameobjectList(list[i].gameObject);
            }
        }
        list.Clear();
        return list;
    }

    /// <summary>
    /// 按名字里的序号排列列表（byPosition为true时按y坐标从上到下）
    /// </summary>
    public static void SortWidgetList(List<GameObject> list, bool byPosition = false)
    {
        if (list == null)
        {
            return;
        }
        if (byPosition)
        {
            // Sorts by descending local y, so the highest widget comes first.
            list.Sort((a, b) => b.transform.localPosition.y.CompareTo(a.transform.localPosition.y));
        }
        else
        {
            // Names are compared by their digits read as integers, so "item10" sorts after
            // "item2"; a name without digits counts as 0.
            list.Sort((a, b) => GetNumberString(a.name).GetImageWOrH(0).CompareTo(GetNumberString(b.name).GetImageWOrH(0)));
        }
    }

    //===============================================================================================================================
    // 其他

    public static void OpenURL(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// 是否为手机号：1开头的11位数字
    /// </summary>
    public static bool IsPhoneNum(string str)
    {
        // Trims first, then requires exactly eleven digits with 1 as the first.
        return !string.IsNullOrEmpty(str) && Regex.IsMatch(str.Trim(), "^1[0-9]{10}$");
    }

    /// <summary>
    /// 去掉空格后是否有内容（有内容返回true）
    /// </summary>
    public static bool StrIsNotEmpty(string str)
    {
        // Text made only of whitespace counts as empty.
        return !string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(str.Trim());
    }

    /// <summary>
    /// 去掉BMP以外的字符（如emoji）
    /// </summary>
    public static string removeNonBmpUnicode(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            // Both halves of each surrogate pair are dropped, so every character outside the BMP
            // disappears entirely; lone surrogates are removed as well.
            if (!char.IsSurrogate(c))
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 0到count-1的随机排列
    /// </summary>
    public static List<int> GetRandomChoose(int count)
    {
        // Shuffles 0 to count-1 with the Fisher–Yates method: each step swaps position i with a
        // random j from 0 to i, since the int Random.Range excludes i + 1. A count of 0 or less
        // gives an empty list.
        List<int> list = new List<int>();
        for (int i = 0; i < count; i++)
        {
            list.Add(i);
        }
        for (int i = count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            int temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
        return list;
    }

    /// <summary>
    /// 订单号：时间 + 4位随机数
    /// </summary>
    public static string GetPayId()
    {
        // 17 timestamp digits down to milliseconds, plus a zero-padded number from 0 to 9999, give
        // a 21-character id. Two calls in the same millisecond differ only by the random part.
        return DateTime.Now.ToString("yyyyMMddHHmmssfff") + UnityEngine.Random.Range(0, 10000).ToString("0000");
    }

    /// <summary>
    /// 未确认的支付记录转成json，没有则返回空字符串
    /// </summary>
    public static string SavePayDataToJson()
    {
        // Each pending record becomes an object with the keys uid, pt, id, data and cid, where id
        // carries payId.
        List<PaySaveInfo> list = AllTempData.sInstance.paySaveInfoList;
        if (list == null || list.Count == 0)
        {
            return string.Empty;
        }
        ArrayList array = new ArrayList();
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable item = new Hashtable();
            item.Add("uid", list[i].uid);
            item.Add("pt", list[i].pt);
            item.Add("id", list[i].payId);
            item.Add("data", list[i].data);
            item.Add("cid", list[i].cid);
            array.Add(item);
        }
        return MiniJSON.jsonEncode(array);
    }

    /// <summary>
    /// 引导配置：{"end":"0","text":[{"text":..,"name":..,"location":"0","mirror":"0","bg":..,"icon":[..]}]}
    /// </summary>
    public static Guidinfo GetGuidinfoData(Hashtable hash)
    {
        Guidinfo info = new Guidinfo();
        if (hash == null)
        {
            return info;
        }
        // Fields are copied only when present, so absent keys leave the Guidinfo and GuidText
        // defaults.
        if (Factory.OwnValue(hash, "end"))
        {
            info.GuidEndStates = Factory.GetInfo(hash, "end");
        }
        ArrayList textArray = hash["text"] as ArrayList;
        for (int i = 0; textArray != null && i < textArray.Count; i++)
        {
            // An entry that is not an object is taken as plain text through ToString, with its
            // other fields left at their defaults.
            Hashtable textHash = textArray[i] as Hashtable;
            GuidText text = new GuidText();
            if (textHash == null)
            {
                text.Text = textArray[i] == null ? string.Empty : textArray[i].ToString();
                info.TextList.Add(text);
                continue;
            }
            if (Factory.OwnValue(textHash, "text"))
            {
                text.Text = Factory.GetInfo(textHash, "text");
            }
            if (Factory.OwnValue(textHash, "name"))
            {
                text.name = Factory.GetInfo(textHash, "name");
            }
            if (Factory.OwnValue(textHash, "location"))
            {
                text.location = Factory.GetInfo(textHash, "location");
            }
            if (Factory.OwnValue(textHash, "mirror"))
            {
                text.mirrorState = Factory.GetInfo(textHash, "mirror");
            }
            if (Factory.OwnValue(textHash, "bg"))
            {
                text.BackGroundImage = Factory.GetInfo(textHash, "bg");
            }
            // icon may be an array, whose items are all added, or a single value, which is added
            // as one item.
            ArrayList iconArray = textHash["icon"] as ArrayList;
            if (iconArray != null)
            {
                foreach (object icon in iconArray)
                {
                    text.iconList.Add(icon.ToString());
                }
            }
            else if (Factory.OwnValue(textHash, "icon"))
            {
                text.iconList.Add(Factory.GetInfo(textHash, "icon"));
            }
            info.TextList.Add(text);
        }
        return info;
    }
}
