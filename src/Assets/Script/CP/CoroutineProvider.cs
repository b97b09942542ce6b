/*
 * Acts as the scene-wide singleton that starts the app, polls input and timers each physics step,
 * and runs delayed server calls as coroutines. Awake publishes the instance and sets runtime
 * options, then Start hooks the threaded log callback, loads saved data and opens the first window
 * through WindowManager. FixedUpdate owns the Escape-key lockout, the 60-second notice poll, the
 * reply and card cooldowns kept in AllTempData, and the window-switch countdown armed by
 * CheckCanGoToNextWindow. Several coroutines upload local files, record the URLs the server
 * returns, and write the collected results out as JSON config files. The author-care routines
 * share tempAuthorList and careAuthorInfo across calls, so the list must be built before any
 * results arrive.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
/// <summary>
/// 
/// Brirofen项目
/// 
///存储 协程类 包含所有功能
/// 
/// </summary>
/// 
public class CoroutineProvider : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach this object only after its Awake has run.
    /// </summary>
    public static CoroutineProvider sInstance = null;

    public bool managerVersion;
    public GameObject tempDefaultIconPrefab;
    public UILabel testTitle;
    public UILabel testText;
    public UILabel testNoticeText;
    /// <summary>
    /// Escape handler used while no tip window is open; cleared in OnEnable and replaced by
    /// RunBackground.
    /// </summary>
    public WindowManager.CallBack theBack;
    /// <summary>
    /// Escape handler used instead of theBack whenever WindowManager reports an open tip window.
    /// </summary>
    public WindowManager.CallBack tipBack;
    public GameObject spinePrefab;
    [HideInInspector]
    public UITable tempTable;
    [HideInInspector]
    public UIWidget tempWidget;
    [HideInInspector]
    public GameObject testPrefab;
    public UITexture testTexture;
    public GUISkin tempSkin;
    /// <summary>
    /// Gates the notice poll in FixedUpdate; while false, nowTipsTimeValue stays where it is.
    /// </summary>
    public bool makeTipsCheck;
    public UILabel logLabel;
    [HideInInspector]
    public MainMenuController tempMainMenuController;
    [HideInInspector]
    public int theRandomValue = 4;

    /// <summary>
    /// Counts up to maxTipsTimeValue, is reset on each poll, and is also reset in
    /// GetNoticeInfoSuccess.
    /// </summary>
    float nowTipsTimeValue;
    /// <summary>
    /// Countdown armed by the CheckCanGoToNextWindow methods; while makeGoToNextWindowTime is set,
    /// FixedUpdate lowers it until it reaches zero.
    /// </summary>
    float nowGoToNextWindowTime;
    bool makeGoToNextWindowTime;
    /// <summary>
    /// Notice count last shown to the user, so the same count does not raise the tips window twice.
    /// </summary>
    int tempTipsNumber;
    GameObject NewTips;
    /// <summary>
    /// While set, Escape is ignored until unlockBackPressTime passes 0.5 seconds.
    /// </summary>
    bool checkBackPress;
    float unlockBackPressTime;
    bool begin;

    #region 头像查看器使用的变量

    /// <summary>
    /// Pending "myUuid_authorUuid" keys still waiting for a care-state result.
    /// </summary>
    List<string> tempAuthorList = new List<string>();
    /// <summary>
    /// Accumulates ids whose state was "1", each followed by "_"; the trailing separator is trimmed
    /// before sending.
    /// </summary>
    string careAuthorInfo = string.Empty;

    #endregion

    /// <summary>
    /// Starts far in the past so the first back press always passes the doubleClickTime check in
    /// GoToHpme.
    /// </summary>
    float doubleClickStart = -100f;
    float doubleClickTime = 2f;
    float maxTipsTimeValue = 60f;
    float maxGoToNextWindowTime = 1.5f;
    float maxGoToNextWindowTimeNormal = 0.5f;
    int theFps = 1;
    /// <summary>
    /// Only the most recent error text is kept, so only back-to-back repeats are filtered.
    /// </summary>
    string lastErrorLog = string.Empty;
    /// <summary>
    /// Payment id and type stored by TryCheckPay and read later by CheckPayIE or CheckPay.
    /// </summary>
    string paiId = string.Empty;
    string Paytype = string.Empty;

    void Awake()
    {
        // Keeps the app running while unfocused, so the timers and coroutines here continue.
        Application.runInBackground = true;
        Debug.logger.logEnabled = false;
        AndroidAndIos.sInstance.UmengAny(AllTempData.sInstance.nowThePart.ToString());
        // The instance is published after the analytics call; OnEnable runs after Awake and
        // dereferences sInstance.
        sInstance = this;
        // Caps the worker threads that Loom may use at 8.
        Loom.maxThreads = 8;
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        // This callback can fire on worker threads as well as the main thread, which matters for
        // anything HandleLog touches.
        Application.logMessageReceivedThreaded += HandleLog;
        AllTempData.sInstance.LoadSaveData();
        AndroidAndIos.sInstance.getPhoneUuid();
        // Saved data is loaded before the first window opens, so that window can read it.
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_First, true);
    }

    IEnumerator SendCoundInfo()
    {
        // Waits until the end of the current frame before sending the count request.
        yield return new WaitForEndOfFrame();
        GetServerDataControler.GDC.SendCountInfo(gameObject, null, null);
    }

    public void LoadSomeConfig()
    {
        StartCoroutine(ConfigLoad());
    }

    /// <summary>
    /// Loads each manager's config in order; yielding each IEnumerator makes the next load wait for
    /// the previous one to finish.
    /// </summary>
    IEnumerator ConfigLoad()
    {
        yield return new WaitForEndOfFrame();
        yield return ChangeUserBaseInfoManager.LoadConfigInfo();
        yield return new WaitForEndOfFrame();
        yield return QuicklyReplayManager.LoadConfigInfo();
        yield return new WaitForEndOfFrame();
        yield return AskManager.LoadConfigInfo();
        yield return new WaitForEndOfFrame();
        yield return ShareImageManager.LoadConfigInfo();
        yield return new WaitForEndOfFrame();
        yield return GameBaseManager.LoadConfigInfo();
        // After all five loads, waits 10 seconds more before asking the server for the config
        // state.
        yield return new WaitForSeconds(10f);
        GetServerDataControler.GDC.CheckConfigState(gameObject, null, null);
    }

    void OnEnable()
    {
        // Clears the back handler each time the component is enabled, so a stale window callback
        // is not reused.
        sInstance.theBack = null;
    }

    void Update()
    {
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed step, so all timers below advance in
    /// fixed-step units.
    /// </summary>
    void FixedUpdate()
    {
        if (checkBackPress)
        {
            // Lockout after a handled Escape: the next Escape is accepted only once more than 0.5
            // seconds have passed.
            unlockBackPressTime += Time.deltaTime;
            if (unlockBackPressTime > 0.5f)
            {
                checkBackPress = false;
                unlockBackPressTime = 0f;
            }
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            checkBackPress = true;
            if (WindowManager.sInstance.nowTipWindow != null)
            {
                // Checking Target skips delegates bound to instance methods whose target is null;
                // a static method also has a null Target and is skipped.
                if (tipBack != null && tipBack.Target != null)
                {
                    tipBack();
                }
            }
            else if (theBack != null && theBack.Target != null)
            {
                theBack();
            }
        }
        // With makeTipsCheck on, a poll fires every 60 seconds; for example, after 60 fixed steps
        // of 1 second each, CheckTipsInfo runs and the counter restarts.
        if (makeTipsCheck)
        {
            nowTipsTimeValue += Time.deltaTime;
            if (nowTipsTimeValue >= maxTipsTimeValue)
            {
                nowTipsTimeValue = 0f;
                CheckTipsInfo();
            }
        }
        // Card cooldown only counts down and may end slightly below zero; other code reads it to
        // decide when sending is allowed.
        if (AllTempData.sInstance.sendCardNeedWaitTime > 0f)
        {
            AllTempData.sInstance.sendCardNeedWaitTime -= Time.deltaTime;
        }
        // Reply timer counts up; SendReplyAddTime is called on the step where it first reaches
        // sendReplyMaxTime.
        if (AllTempData.sInstance.sendReplyNeedWaitTime < AllTempData.sInstance.sendReplyMaxTime)
        {
            AllTempData.sInstance.sendReplyNeedWaitTime += Time.deltaTime;
            if (AllTempData.sInstance.sendReplyNeedWaitTime >= AllTempData.sInstance.sendReplyMaxTime)
            {
                AllTempData.sInstance.SendReplyAddTime();
            }
        }
        // Re-enables window switching once the armed countdown reaches zero.
        if (makeGoToNextWindowTime)
        {
            nowGoToNextWindowTime -= Time.deltaTime;
            if (nowGoToNextWindowTime <= 0f)
            {
                makeGoToNextWindowTime = false;
                WindowManager.sInstance.CanGoToNextWindow = true;
            }
        }
    }

    void OnApplicationQuit()
    {
        // The SSO call runs first, then app data is saved on quit.
        AndroidAndIos.sInstance.OpenWBSSO();
        AllTempData.sInstance.SaveData();
    }

    /// <summary>
    /// Blocks nothing itself; it arms a 1.5-second countdown, after which FixedUpdate sets
    /// CanGoToNextWindow to true.
    /// </summary>
    public void CheckCanGoToNextWindow()
    {
        nowGoToNextWindowTime = maxGoToNextWindowTime;
        makeGoToNextWindowTime = true;
    }

    /// <summary>
    /// Same as CheckCanGoToNextWindow but with the shorter 0.5-second delay.
    /// </summary>
    public void CheckCanGoToNextWindowNormal()
    {
        nowGoToNextWindowTime = maxGoToNextWindowTimeNormal;
        makeGoToNextWindowTime = true;
    }

    void CheckTipsInfo()
    {
        GetServerDataControler.GDC.GetNoticeInfoInfo(gameObject, null, null);
        // The analytics report is sent 2 seconds after the notice request, through Invoke by
        // method name.
        Invoke("SendActive", 2f);
    }

    void SendActive()
    {
        AndroidAndIos.sInstance.UmengAny(AllTempData.sInstance.nowThePart.ToString());
    }

    /// <summary>
    /// Handles a notice result: resets the poll timer and, outside the login, user-info and
    /// notice-list states, updates the tips and the main menu badge.
    /// </summary>
    void GetNoticeInfoSuccess()
    {
        nowTipsTimeValue = 0f;
        WindowManagerState current = WindowManager.sInstance.CurrentState;
        if (current != WindowManagerState.WMS_First
            && current != WindowManagerState.WMS_Login
            && current != WindowManagerState.WMS_UserInfo
            && current != WindowManagerState.WMS_NoticeList
            && current != WindowManagerState.WMS_CardNoticeList)
        {
            if (MyUserInfoManager.sInstance.noticeNumber != 0)
            {
                // The tips window appears only when the count changes: counts 3, 3, 5 show it
                // twice, and a 0 in between resets the memory so a later 3 shows again.
                if (tempTipsNumber != MyUserInfoManager.sInstance.noticeNumber)
                {
                    tempTipsNumber = MyUserInfoManager.sInstance.noticeNumber;
                    WindowManager.sInstance.ShowNoticeTips();
                }
            }
            else
            {
                tempTipsNumber = 0;
            }
            SetTheMainMenuNotice();
        }
    }

    public void SetTheMainMenuNotice()
    {
        // The reference may point to a destroyed controller; Unity's overloaded null check catches
        // that case.
        if (tempMainMenuController != null && tempMainMenuController.gameObject != null)
        {
            tempMainMenuController.SetNotice();
        }
    }

    /// <summary>
    /// Stores the payment id and type, then checks the result after a 15-second delay; a second
    /// call before the delay ends overwrites the stored values.
    /// </summary>
    public void TryCheckPay(string id, string type)
    {
        paiId = id;
        Paytype = type;
        StartCoroutine(CheckPayIE());
    }

    IEnumerator CheckPayIE()
    {
        yield return new WaitForSeconds(15f);
        // Type "0" and "1" each use their own result endpoint; any other type sends nothing.
        if (Paytype == "0")
        {
            GetServerDataControler.GDC.PayForResult(paiId, null, null);
        }
        else if (Paytype == "1")
        {
            GetServerDataControler.GDC.PayForWXResult(paiId, null, null);
        }
    }

    /// <summary>
    /// Same dispatch as CheckPayIE, but runs at once and first logs the type.
    /// </summary>
    void CheckPay()
    {
        Debug.Log(Paytype);
        if (Paytype == "0")
        {
            GetServerDataControler.GDC.PayForResult(paiId, null, null);
        }
        else if (Paytype == "1")
        {
            GetServerDataControler.GDC.PayForWXResult(paiId, null, null);
        }
    }

    /// <summary>
    /// Rewrites the Android manifest in place: it reads the text, swaps one meta-data value,
    /// deletes the file and writes it again.
    /// </summary>
    void Set()
    {
        string manifestPath = Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
        string manifest = ToolScript.ReadText(manifestPath);
        manifest = manifest.Replace("android:value=\"test6\"", "android:value=\"brirofen\"");
        File.Delete(manifestPath);
        ToolScript.WriteText(manifestPath, manifest, true);
    }

    public void ShowImageName(string name)
    {
        Debug.Log(name);
    }

    /// <summary>
    /// The parent is set before the local transform is reset, so the new object sits at the
    /// parent's origin with unit scale.
    /// </summary>
    public GameObject CreateObj(GameObject item, Transform theParent, string name)
    {
        GameObject obj = Instantiate<GameObject>(item);
        obj.transform.parent = theParent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = name;
        return obj;
    }

    /// <summary>
    /// Samples the frame rate every 0.3 seconds from the real frame time; a 0.02-second frame gives
    /// 50.
    /// </summary>
    IEnumerator SetFPS()
    {
        while (true)
        {
            theFps = Mathf.RoundToInt(1f / RealTime.deltaTime);
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Creates a copy of tempDefaultIconPrefab under t, with local position, rotation and scale
    /// reset, named "defaultIcon".
    /// </summary>
    public GameObject GetDefualtGameObject(Transform t)
    {
        GameObject icon = Instantiate<GameObject>(tempDefaultIconPrefab);
        icon.transform.parent = t;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localEulerAngles = Vector3.zero;
        icon.transform.localScale = Vector3.one;
        icon.name = "defaultIcon";
        return icon;
    }

    /// <summary>
    /// Measures text height by writing it into the hidden testTitle label and reading the resized
    /// height; the label keeps this text afterwards.
    /// </summary>
    public int GetTitleHeight(string info)
    {
        testTitle.text = info;
        testTitle.MakePixelPerfect();
        return testTitle.height;
    }

    /// <summary>
    /// Same measuring trick as GetTitleHeight, but using testText.
    /// </summary>
    public int GetTextHeight(string info)
    {
        testText.text = info;
        testText.MakePixelPerfect();
        return testText.height;
    }

    /// <summary>
    /// Font size, width and spacing are applied before the text, so the height reflects the
    /// caller's layout; these settings persist on testNoticeText.
    /// </summary>
    public int GetNormalHeight(string info, int width, int size, int offsetX, int offsetY)
    {
        testNoticeText.fontSize = size;
        testNoticeText.width = width;
        testNoticeText.spacingX = offsetX;
        testNoticeText.spacingY = offsetY;
        testNoticeText.text = info;
        testNoticeText.MakePixelPerfect();
        return testNoticeText.height;
    }

    /// <summary>
    /// Sets the back handler to GoToHpme, so Escape then shows the exit tip.
    /// </summary>
    public void RunBackground()
    {
        theBack = new WindowManager.CallBack(GoToHpme);
    }

    void GoToHpme()
    {
        // Shows the exit tip at most once per 2 seconds; a press at t=10 shows it, and further
        // presses up to t=12 are ignored.
        if (Time.time - doubleClickStart > doubleClickTime)
        {
            doubleClickStart = Time.time;
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_OutTip, (WindowManager.CallBack)null, (UITexture)null);
        }
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Only errors and exceptions are reported; a message identical to the last one is skipped,
        // so A, A, B, A sends A, B, A.
        if (type == LogType.Error || type == LogType.Exception)
        {
            if (lastErrorLog != logString)
            {
                lastErrorLog = logString;
                GetServerDataControler.GDC.SaveErrorLog(gameObject, logString, stackTrace, type, null, null);
            }
        }
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Each box outcome (success, already opened, failure) logs its own message and then refreshes
    /// the user info in the same way.
    /// </summary>
    public void OpenBoxSuccess()
    {
        Debug.Log("宝箱开启成功");
        GetTheInfo();
    }

    public void OpenBoxOvered()
    {
        Debug.Log("宝箱已开过");
        GetTheInfo();
    }

    public void OpenBoxFail()
    {
        Debug.Log("宝箱开启失败");
        GetTheInfo();
    }

    public void OpenTheBox()
    {
        StartCoroutine(OpenBox());
    }

    public void GetTheInfo()
    {
        StartCoroutine(GetInfo());
    }

    /// <summary>
    /// Waits two end-of-frame points before requesting the box result.
    /// </summary>
    IEnumerator OpenBox()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        GetServerDataControler.GDC.GetOpenBoxResult(gameObject, null, null);
    }

    /// <summary>
    /// Waits two end-of-frame points before requesting the user's login values.
    /// </summary>
    IEnumerator GetInfo()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        GetServerDataControler.GDC.TestGetUserLoginValue(gameObject, null, null);
    }

    /// <summary>
    /// Reads the whole file into memory and attaches it under the "File" field with the given file
    /// name and MIME type string.
    /// </summary>
    WWWForm CreateUploadForm(string path, string name, string ex)
    {
        WWWForm form = new WWWForm();
        form.AddBinaryData("File", File.ReadAllBytes(path), name, ex);
        return form;
    }

    /// <summary>
    /// Uploads one image; a reply with "cd" equal to "0" records the returned URL, and any other
    /// result puts the path back in a waiting list.
    /// </summary>
    public IEnumerator uploadImage(string path, string type)
    {
        WWWForm form = CreateUploadForm(path, Path.GetFileName(path), ".jpg");
        WWW www = new WWW(AllTempData.sInstance.workUrl + "BrirofenBBSServer/upload", form);
        yield return www;
        bool uploaded = false;
        if (www.error != null)
        {
            Debug.Log(www.error);
            Debug.Log(path);
        }
        else
        {
            Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;
            Debug.Log(www.text);
            if (Factory.GetInfo(data, "cd") == "0")
            {
                uploaded = true;
                if (type == "0")
                {
                    ToolScript.uploadImageUrlArray.Add(Factory.GetInfo(data, "data"));
                }
                else if (type == "1")
                {
                    // Story images are keyed by file name without its extension, so two paths with
                    // the same base name collide in this table.
                    ToolScript.uploadStoryImageUrlArray.Add(Path.GetFileNameWithoutExtension(path), Factory.GetInfo(data, "data"));
                }
            }
        }
        // Network errors and non-zero codes both land here, and the path is queued again under its
        // type.
        if (!uploaded)
        {
            if (type == "0")
            {
                ToolScript.waitUploadImagePathArray.Add(path);
            }
            else if (type == "1")
            {
                ToolScript.waitUploadStoryImagePathArray.Add(path);
            }
        }
        // Waits one second after either outcome, then calls ToolScript.TryUploadImage.
        yield return new WaitForSeconds(1f);
        ToolScript.TryUploadImage();
    }

    /// <summary>
    /// Builds a fixed config with two kind entries in ty0 and an empty ty1, then writes it as JSON
    /// to the Resources config file, replacing any existing file.
    /// </summary>
    public IEnumerator SetUserKindImageConfig()
    {
        ArrayList ty0 = new ArrayList();
        Hashtable kind = new Hashtable();
        kind.Add("kind", "0");
        kind.Add("name", "污合之众");
        ty0.Add(kind);
        kind = new Hashtable();
        kind.Add("kind", "1");
        kind.Add("name", "见习污师");
        ty0.Add(kind);
        ArrayList ty1 = new ArrayList();

        Hashtable userBaseInfo = new Hashtable();
        userBaseInfo.Add("ty0", ty0);
        userBaseInfo.Add("ty1", ty1);
        string jsonInfo = MiniJSON.jsonEncode(userBaseInfo);
        Debug.Log(jsonInfo);
        yield return new WaitForEndOfFrame();
        string configPath = Application.dataPath + "/Resources/config/userBase.txt";
        if (File.Exists(configPath))
        {
            File.Delete(configPath);
        }
        ToolScript.WriteText(configPath, jsonInfo, true);
        Debug.Log("over");
    }

    /// <summary>
    /// Compresses the three animation-head folders into their paired compress folders; index k
    /// links each source folder to its target.
    /// </summary>
    public IEnumerator CompressAnimation()
    {
        string[] animationHeadPaths =
        {
            "D://Config/headInfo/animationHeadA/",
            "D://Config/headInfo/animationHeadI/",
            "D://Config/headInfo/animationHeadW/"
        };
        string[] animationHeadCompressPaths =
        {
            "D://Config/headInfo/aniCompressA/",
            "D://Config/headInfo/aniCompressI/",
            "D://Config/headInfo/aniCompressW/"
        };
        // Target folders are emptied first, so only files from this run remain in them.
        foreach (string compressPath in animationHeadCompressPaths)
        {
            ToolScript.DeleteAllFileName(compressPath, null);
        }
        for (int k = 0; k < animationHeadPaths.Length; k++)
        {
            foreach (string content in Directory.GetFileSystemEntries(animationHeadPaths[k]))
            {
                // Skips subfolders and macOS .DS_Store files; each compressed file is followed by
                // a one-frame yield, so long batches do not block a single frame.
                if (File.Exists(content) && Path.GetFileName(content) != ".DS_Store")
                {
                    ToolScript.CompressFileLZMA(content, content.Replace(animationHeadPaths[k], animationHeadCompressPaths[k]));
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        Debug.Log("压缩完成");
    }

    /// <summary>
    /// Uploads heads, frames, key animations and compressed animation heads in that order, then
    /// writes every returned URL into headBase.txt as JSON.
    /// </summary>
    public IEnumerator SetHeadImageConfig()
    {
        string uploadUrl = AllTempData.sInstance.workUrl + "BrirofenBBSServer/upload";
        string uploadSrcUrl = AllTempData.sInstance.workUrl + "BrirofenBBSServer/uploadSrcFile";

        List<FileInfo> headInfoList = ToolScript.GetFileList("D://Config/headInfo/head/");
        List<FileInfo> keyAnimationList = ToolScript.GetFileList("D://Config/headInfo/keyAnimation/");
        List<FileInfo> frameInfoList = ToolScript.GetFileList("D://Config/headInfo/frame/");
        // These compress folders are filled by CompressAnimation, which must have run first.
        List<FileInfo>[] animationHeadCompressLists =
        {
            ToolScript.GetFileList("D://Config/headInfo/aniCompressA/"),
            ToolScript.GetFileList("D://Config/headInfo/aniCompressI/"),
            ToolScript.GetFileList("D://Config/headInfo/aniCompressW/")
        };

        ArrayList head = new ArrayList();
        Hashtable keyAnimation = new Hashtable();
        ArrayList[] animationHeads = { new ArrayList(), new ArrayList(), new ArrayList() };
        ArrayList frame = new ArrayList();

        for (int i = 0; i < headInfoList.Count; i++)
        {
            FileInfo file = headInfoList[i];
            WWW www = new WWW(uploadUrl, CreateUploadForm(file.FullName, "1.jpg", ".jpg"));
            yield return www;
            bool uploaded = false;
            if (www.error == null)
            {
                Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;
                Debug.Log(www.text);
                if (Factory.GetInfo(data, "cd") == "0")
                {
                    uploaded = true;
                    Hashtable item = new Hashtable();
                    item.Add("name", file.Name.Replace(".jpg", string.Empty));
                    item.Add("head", Factory.GetInfo(data, "data"));
                    item.Add("normalShow", "0");
                    item.Add("type", "7");
                    item.Add("money", "0");
                    item.Add("ticket", "0");
                    head.Add(item);
                }
            }
            // A failed file is appended to the list being walked, so the loop reaches it again
            // later and keeps retrying until it succeeds.
            if (!uploaded)
            {
                Debug.Log(file.FullName);
                headInfoList.Add(file);
            }
            Debug.Log(string.Empty);
            yield return new WaitForEndOfFrame();
        }

        for (int i = 0; i < frameInfoList.Count; i++)
        {
            FileInfo file = frameInfoList[i];
            WWW www = new WWW(uploadSrcUrl, CreateUploadForm(file.FullName, "1.png", ".png"));
            yield return www;
            bool uploaded = false;
            if (www.error == null)
            {
                Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;
                Debug.Log(www.text);
                if (Factory.GetInfo(data, "cd") == "0")
                {
                    uploaded = true;
                    Hashtable item = new Hashtable();
                    // Ids are 1-based list positions, so retried frames receive the id of the
                    // position they were appended at.
                    item.Add("id", (i + 1).ToString());
                    item.Add("name", file.Name.Replace(".png", string.Empty));
                    item.Add("head", Factory.GetInfo(data, "data"));
                    item.Add("normalShow", "0");
                    item.Add("type", "5");
                    item.Add("money", "0");
                    item.Add("ticket", "0");
                    frame.Add(item);
                }
            }
            if (!uploaded)
            {
                Debug.Log(file.FullName);
                frameInfoList.Add(file);
            }
            Debug.Log(string.Empty);
            yield return new WaitForEndOfFrame();
        }

        // Key animations must upload before the compressed heads, because each head looks up its
        // single-image URL here by name.
        for (int i = 0; i < keyAnimationList.Count; i++)
        {
            FileInfo file = keyAnimationList[i];
            WWW www = new WWW(uploadUrl, CreateUploadForm(file.FullName, "1.jpg", ".jpg"));
            yield return www;
            bool uploaded = false;
            if (www.error == null)
            {
                Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;
                Debug.Log(www.text);
                if (Factory.GetInfo(data, "cd") == "0")
                {
                    uploaded = true;
                    // Hashtable.Add throws on a duplicate key, so two files with the same base
                    // name stop this coroutine.
                    keyAnimation.Add(file.Name.Replace(".jpg", string.Empty), Factory.GetInfo(data, "data"));
                }
            }
            if (!uploaded)
            {
                Debug.Log(file.FullName);
                keyAnimationList.Add(file);
            }
            Debug.Log(string.Empty);
            yield return new WaitForEndOfFrame();
        }

        for (int k = 0; k < animationHeadCompressLists.Length; k++)
        {
            List<FileInfo> compressList = animationHeadCompressLists[k];
            for (int i = 0; i < compressList.Count; i++)
            {
                FileInfo file = compressList[i];
                WWW www = new WWW(uploadSrcUrl, CreateUploadForm(file.FullName, "1.a", ".a"));
                yield return www;
                bool uploaded = false;
                if (www.error == null)
                {
                    Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;
                    Debug.Log(www.text);
                    string theName = file.Name.Replace(".a", string.Empty);
                    string theSingleUrl = string.Empty;
                    // A head with no matching key-animation URL is not recorded, yet it is not
                    // retried if its own upload succeeded.
                    if (keyAnimation.ContainsKey(theName))
                    {
                        theSingleUrl = keyAnimation[theName].ToString();
                    }
                    else
                    {
                        Debug.Log("对应的单独头像 下载链接 不存在");
                    }
                    uploaded = Factory.GetInfo(data, "cd") == "0";
                    if (uploaded && !string.IsNullOrEmpty(theSingleUrl))
                    {
                        Hashtable item = new Hashtable();
                        item.Add("id", (i + 1).ToString());
                        item.Add("name", theName);
                        item.Add("head", Factory.GetInfo(data, "data"));
                        item.Add("normalShow", "0");
                        item.Add("singleHeadUrl", theSingleUrl);
                        item.Add("type", "4");
                        item.Add("money", "0");
                        item.Add("ticket", "0");
                        // The md5 of the uncompressed source is found by mapping the aniCompress
                        // path back to its animationHead folder, the reverse of
                        // CompressAnimation's mapping.
                        item.Add("md5", ToolScript.GetMd5Value(file.FullName.Replace("aniCompress", "animationHead")));
                        item.Add("md5Cpmpress", ToolScript.GetMd5Value(file.FullName));
                        animationHeads[k].Add(item);
                    }
                }
                if (!uploaded)
                {
                    Debug.Log(file.FullName);
                    compressList.Add(file);
                }
                Debug.Log(string.Empty);
                yield return new WaitForEndOfFrame();
            }
        }

        // Animation head lists 0, 1 and 2 map to headAnimA, headAnimI and headAnimW, following the
        // folder order above.
        Hashtable userBaseInfo = new Hashtable();
        userBaseInfo.Add("head", head);
        userBaseInfo.Add("headAnimA", animationHeads[0]);
        userBaseInfo.Add("headAnimI", animationHeads[1]);
        userBaseInfo.Add("headAnimW", animationHeads[2]);
        userBaseInfo.Add("frame", frame);
        string jsonInfo = MiniJSON.jsonEncode(userBaseInfo);
        Debug.Log(jsonInfo);
        string configPath = "D://Config/headInfo/headBase.txt";
        if (File.Exists(configPath))
        {
            File.Delete(configPath);
        }
        ToolScript.WriteText(configPath, jsonInfo, true);
        Debug.Log("over");
    }

    /// <summary>
    /// Downloads a text file and logs its contents when the request returns without an error.
    /// </summary>
    IEnumerator downloadInfo()
    {
        WWW www = new WWW("http://storage.example/%E5%A4%A7%E5%9E%8B%E7%BD%91%E7%AB%99%E6%9E%B6%E6%9E%84%E6%9C%8D%E5%8A%A1%E5%99%A8.txt");
        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);
        }
    }

    /// <summary>
    /// Uploads one file to the source-file endpoint and logs either the returned URL or an error
    /// message.
    /// </summary>
    IEnumerator uploadFile(string path, string exc)
    {
        WWWForm form = CreateUploadForm(path, "1" + exc, exc);
        WWW www = new WWW(AllTempData.sInstance.workUrl + "BrirofenBBSServer/uploadSrcFile", form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("上传出错");
        }
        else
        {
            Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;
            Debug.Log(www.text);
            if (Factory.GetInfo(data, "cd") == "0")
            {
                Debug.Log("url:  " + Factory.GetInfo(data, "data"));
            }
            else
            {
                Debug.Log("上传出错");
            }
        }
    }

    public void TestSpine()
    {
        // Uses the crow entry with key "1" and requests its next cloth; both test methods report
        // progress through CallBack.
        GameBaseManager.nowShowCrow = GameBaseManager.GameCrowBaseInfoList["1"];
        ToolScript.AddSpineToDownload(transform, new Vector3(50f, 50f, 1f), GameBaseManager.nowShowCrow, GameBaseManager.nowShowCrow.GetNextCloth(), true, new WindowManager.CallBackIn(CallBack));
    }

    public void TestSpinePre()
    {
        GameBaseManager.nowShowCrow = GameBaseManager.GameCrowBaseInfoList["1"];
        // Same setup as TestSpine, but loads PreCloth and passes false for the final flag.
        ToolScript.AddSpineToDownload(transform, new Vector3(50f, 50f, 1f), GameBaseManager.nowShowCrow, GameBaseManager.nowShowCrow.PreCloth, false, new WindowManager.CallBackIn(CallBack));
    }

    public void CallBack(string info)
    {
        Debug.Log(info);
    }

    /// <summary>
    /// 
    /// /实现协程 用户编辑者关心状态状态设置
    /// 
    /// </summary>
    public void SetAndCheckForAuthorCareStateList()
    {
        // Resets the shared state, builds one pending key per author, then checks whether anything
        // is ready to send.
        careAuthorInfo = string.Empty;
        tempAuthorList.Clear();
        foreach (KeyValuePair<string, AuthorUserInfo> item in OtherUserInfoManager.sInstance.authorList)
        {
            tempAuthorList.Add(MyUserInfoManager.sInstance.uuId+"_"+item.Value.uuId);
        }
        SetAndCheckForAuthorCareState();
    }

    /// <summary>
    /// 
    /// /实现协程 用户编辑者关心状态状态设置
    /// 
    /// </summary>
    void SetAndCheckForAuthorCareState()
    {
        if (tempAuthorList.Count>0)
        {
                
        }
        else
        {
            // Runs once no keys are pending; "a_b_" is trimmed to "a_b" before it is sent, and
            // nothing is sent if no author returned state "1".
            if (!string.IsNullOrEmpty(careAuthorInfo))
            {
                careAuthorInfo=careAuthorInfo.Remove(careAuthorInfo.Length-1,1);
                GetServerDataControler.GDC.SetCareStateForAuthor(gameObject,careAuthorInfo, null, null);
            }
        }
    }
    /// <summary>
    /// 
    /// 用户关心状态设置 返回结果
    /// 
    /// </summary>
    public void CareStateResultSet(string uuid,string state)
    {
        // Only a state of "1" adds the id; every result removes its id from the pending list and
        // then checks again.
        if (state=="1")
        {
            careAuthorInfo = careAuthorInfo + uuid+"_";
        }
        if (tempAuthorList.Contains(uuid))
        {
            tempAuthorList.Remove(uuid);
        }
        SetAndCheckForAuthorCareState();
    }
}
