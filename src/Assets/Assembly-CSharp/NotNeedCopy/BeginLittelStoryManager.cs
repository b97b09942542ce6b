/*
 * Keeps a table of opening-screen story entries (big image, small image, tip text) and shows a
 * random one on the given UI widgets. The entries come from a downloaded JSON config, or from the
 * bundled config/begin asset when that config is missing. LoadConfigInfo fills infoList and sets
 * isBase when the bundled copy is used. SetInfo then loads images from Resources in that mode, or
 * from files under BeginLittelStoryImagePath otherwise. SetUpdateTexture starts a coroutine that
 * downloads images the downloaded config names but the disk lacks, so LoadInfoToData can accept
 * those entries the next time it runs.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;


public static class BeginLittelStoryManager
{
    /// <summary>
    /// Set when the bundled config is in use; it makes LoadInfoToData accept every entry and makes
    /// SetInfo read images from Resources instead of downloaded files.
    /// </summary>
    static bool isBase = false;

    private static Dictionary<string, BeginLittelStoryInfo> infoList = new Dictionary<string, BeginLittelStoryInfo>();

    /// <summary>
    /// URLs still to fetch, shared by TryDownload and SetDownloadList; each of them clears it
    /// before refilling.
    /// </summary>
    private static List<string> needDownloadList = new List<string>();

    /// <summary>
    /// Picks a uniformly random entry by copying the keys to a list. Random.Range with int bounds
    /// excludes the maximum, so with 3 entries the index is 0, 1 or 2. Returns null when nothing is
    /// loaded.
    /// </summary>
    public static BeginLittelStoryInfo GetLittleStoryInfo()
    {
        List<string> temp = new List<string>();

        foreach(KeyValuePair<string, BeginLittelStoryInfo> pair in infoList)
        {
            temp.Add(pair.Key);
        }

        if (temp.Count == 0)
        {
            return null;
        }

        string key = temp[Random.Range(0, temp.Count)];

        return infoList[key];
    }

    /// <summary>
    /// Returns the entry for id only when it is marked finished; an unknown id falls back to a
    /// random entry, which may be null.
    /// </summary>
    public static BeginLittelStoryInfo GetLittleStoryInfo(string id)
    {
        if (infoList.ContainsKey(id) && infoList[id].downloadFinish)
        {
            return infoList[id];
        }

        return GetLittleStoryInfo();
    }

    /// <summary>
    /// Does nothing unless the entry and all three widgets are given. The callback is skipped when
    /// it is null or when its Target is null, which is the case for a delegate bound to a static
    /// method.
    /// </summary>
    public static void SetInfo(BeginLittelStoryInfo temp , UITexture bigImage , UITexture littleImage , UILabel infoLabel , WindowManager.CallBack callBack)
    {
        if (temp == null || bigImage == null || littleImage == null || infoLabel == null)
        {
            return;
        }

        if (isBase)
        {
            bigImage.mainTexture = Resources.Load(AllTempData.sInstance.BeginLittelStoryImageLocalPath + temp.mainImage, typeof(Texture2D)) as Texture2D;
            littleImage.mainTexture = Resources.Load(AllTempData.sInstance.BeginLittelStoryImageLocalPath + temp.littleImage, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            bigImage.mainTexture = ToolScript.ReadImage(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(temp.mainImage));
            littleImage.mainTexture = ToolScript.ReadImage(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(temp.littleImage));
        }

        Extend.SetPrefectPixel(bigImage);
        Extend.SetPrefectPixel(littleImage);

        infoLabel.text = temp.tipText;

        if (callBack != null && callBack.Target != null)
        {
            callBack();
        }
    }

    public static void SetUpdateTexture()
    {
       CoroutineProvider.sInstance.StartCoroutine(TryDownload());
    }

    /// <summary>
    /// Returns true whatever was loaded; an empty downloaded config switches to the bundled one and
    /// sets isBase.
    /// </summary>
    public static bool LoadConfigInfo()
    {
        string configStr = ToolScript.ReadText(AllTempData.sInstance.BeginLittelStoryConfigPath);

        if (string.IsNullOrEmpty(configStr))
        {
            configStr = (Resources.Load("config/begin") as TextAsset).text;
            isBase = true;
        }
        LoadInfoToData(configStr);
        return true;
    }

    private static bool LoadBaseConfigInfo()
    {
        isBase = true;

        string configStr = (Resources.Load("config/begin") as TextAsset).text;

        LoadInfoToData(configStr);
        return true;
    }

    private static void LoadInfoToData(string info)
    {
        
        infoList.Clear();

        Hashtable all = MiniJSON.jsonDecode(info) as Hashtable;

        ArrayList arr = all["data"] as ArrayList;
        
        for (int i = 0, count = arr.Count; i < count; i++)
        {
            Hashtable ht = arr[i] as Hashtable;

            // The first entry with a given id wins, and later duplicates are skipped.
            if (!infoList.ContainsKey(Factory.GetInfo(ht, "id")))
            {
                BeginLittelStoryInfo temp = new BeginLittelStoryInfo();

                temp.mainImage = Factory.GetInfo(ht, "burl");
                temp.littleImage = Factory.GetInfo(ht, "lurl");
                temp.tipText = Factory.GetInfo(ht, "info");

                // In bundled mode every entry counts as ready. Otherwise an entry is kept only
                // when both of its image files already exist on disk, so entries with missing
                // images stay hidden.
                if (isBase)
                {
                    temp.downloadFinish = true;
                    infoList.Add(Factory.GetInfo(ht, "id"), temp);
                }
                else if (File.Exists(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(temp.mainImage)) && File.Exists(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(temp.littleImage)))
                {
                    temp.downloadFinish = true;
                    infoList.Add(Factory.GetInfo(ht, "id"), temp);
                }
            }
        }

        // If no downloaded entry has its images yet, the bundled config is loaded instead, so the
        // screen still has entries to pick from.
        if (infoList.Count == 0)
        {
            LoadBaseConfigInfo();
        }
    }

    /// <summary>
    /// Waits a second, re-reads the downloaded config and stops if there is none. It then queues
    /// each distinct burl and lurl whose file is not on disk, yielding a frame between checks, and
    /// downloads the queue one URL at a time.
    /// </summary>
    private static IEnumerator TryDownload()
    {
       
        needDownloadList.Clear();

        string url = string.Empty;

        yield return new WaitForSeconds(1f);

        string info = ToolScript.ReadText(AllTempData.sInstance.BeginLittelStoryConfigPath);

        if (string.IsNullOrEmpty(info))
        {
            yield break;
        }

        Hashtable all = MiniJSON.jsonDecode(info) as Hashtable;

        ArrayList arr = all["data"] as ArrayList;

        for (int i = 0, count = arr.Count; i < count; i++)
        {
            Hashtable ht = arr[i] as Hashtable;

            url = Factory.GetInfo(ht, "burl");

            if (!string.IsNullOrEmpty(url) && !needDownloadList.Contains(url) && !File.Exists(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(url)))
            {
                needDownloadList.Add(url);
            }

            yield return new WaitForEndOfFrame();

            url = Factory.GetInfo(ht, "lurl");

            if (!string.IsNullOrEmpty(url) && !needDownloadList.Contains(url) && !File.Exists(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(url)))
            {
                needDownloadList.Add(url);

            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        url = string.Empty;

        while (needDownloadList.Count > 0)
        {
            url = needDownloadList[0];

            needDownloadList.RemoveAt(0);

            // Relative paths are joined to downloadImageUrl: "story/a.png" becomes
            // downloadImageUrl + "story/a.png", while anything starting with "http" is used as is.
            if (url.Substring(0,4) != "http")
            {
                url = AllTempData.sInstance.downloadImageUrl + url;
            }

            WWW www = new WWW(url);

            yield return www;

            byte[] img = www.bytes;

            // On success, the bytes are written through Loom.RunAsync under the same file name
            // that LoadInfoToData checks for, and the loop pauses a second. On error, the URL goes
            // back to the end of the queue, so it is retried after the rest.
            if (www.error == null)
            {
                //文件存储
                Loom.RunAsync(()=>{

                    string fileUrl = AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(url);
                    FileStream fs = new FileStream(fileUrl, FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs, Encoding.Unicode);
                    bw.Write(img);
                    bw.Close();
                    fs.Close();
                });
                yield return new WaitForSeconds(1f);
            }
            else
            {
                needDownloadList.Add(url);
                yield return new WaitForEndOfFrame();
            }

        }

    }

    /// <summary>
    /// Builds the same queue as the first pass of TryDownload, in one call, without frame yields
    /// and without downloading anything.
    /// </summary>
    private static void SetDownloadList(string info)
    {
        needDownloadList.Clear();

        Hashtable all = MiniJSON.jsonDecode(info) as Hashtable;
        
        string url = string.Empty;

        ArrayList arr = all["data"] as ArrayList;

        for (int i = 0, count = arr.Count; i < count; i++)
        {
            Hashtable ht = arr[i] as Hashtable;

            url = Factory.GetInfo(ht, "burl");

            if (!string.IsNullOrEmpty(url) && !needDownloadList.Contains(url) && !File.Exists(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(url)))
            {
                needDownloadList.Add(url);
            }

            url = Factory.GetInfo(ht, "lurl");

            if (!string.IsNullOrEmpty(url) && !needDownloadList.Contains(url) && !File.Exists(AllTempData.sInstance.BeginLittelStoryImagePath + ToolScript.GetFileName(url)))
            {
                needDownloadList.Add(url);

            }
        }
    }   
}
