// The start: does the Unity player's and the first scene's part, and no more. It sets Application's paths,
// creates the scene's objects, registers the prefab table (prefab name -> scripts on it) and runs the frame loop,
// taking the touch screen's part from standard input, one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using cn.sharesdk.unity3d;

namespace Brirofen.Player
{
    /// <summary>
    /// Drives the game without a screen by letting standard-input commands stand in for the touch
    /// screen. Boot registers the prefab table and the engine hints, builds the camera and the
    /// scene, and must run before anything else, because PathOf and Show both read UICamera. Main
    /// then reads one line at a time, and Execute turns each line into a tap, message, text entry,
    /// drag, key press or wait. Find resolves the object named in a command by the end of its path.
    /// Most commands finish with Run, which advances the engine half a second so the reaction is on
    /// screen before the next line.
    /// </summary>
    public static class Player
    {
        // Windows (AllTempData.WindowPath()), tips (TipWindowPath()) and the scene object, by prefab name.
        public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
        {
            { "Scene", new[] { typeof(ShareSDK), typeof(AndroidAndIos), typeof(CoroutineProvider), typeof(Loom) } },
            { "mainMenuPrefab", new[] { typeof(MainMenuController) } },
            { "FirstWindow", new[] { typeof(FirstWindowController) } },
            { "LoginWindow", new[] { typeof(LoginWindowController) } },
            { "InviteWindow", new[] { typeof(InviteWindowController) } },
            { "RecommendWindow", new[] { typeof(RecommendWindowController), typeof(LeftBoxButtonController) } },
            { "CareWindow", new[] { typeof(CareWindowController) } },
            { "PanelWorld", new[] { typeof(PanelWorld) } },
            { "PanelWorld1", new[] { typeof(PanelWorldController1) } },
            { "PanelSetting", new[] { typeof(PanelSetting) } },
            { "SearchWindow", new[] { typeof(SearchWindowController) } },
            { "PanelBBSWindow", new[] { typeof(BBSWindow) } },
            { "PanelBBSWindow1", new[] { typeof(BBSWindow) } },
            { "PanelBBSWindow2", new[] { typeof(BBSWindow) } },
            { "PanelBBSWindow3", new[] { typeof(BBSWindow) } },
            { "UserInfoWindow", new[] { typeof(UserInfoController) } },
            { "MyFollowWindow", new[] { typeof(MyFollowWindowController) } },
            { "MyFansWindow", new[] { typeof(MyFansWindowController) } },
            { "HomePage", new[] { typeof(HomePageWindow) } },
            { "MyCardListWindow", new[] { typeof(MyCardListWindowController) } },
            { "MyCollectListWindow", new[] { typeof(MyCollectListWindowController) } },
            { "NoticeListWindow", new[] { typeof(NoticeWindowController) } },
            { "AllNoticeWindow", new[] { typeof(NoticeWindowController) } },
            { "CardNoticeListWindow", new[] { typeof(CardNoticeWindowController) } },
            { "CardShowWindow", new[] { typeof(CardShowWindow) } },
            { "MyUserInfoSetWindow", new[] { typeof(SetOwnInfo) } },
            { "CrowdfundingInfoWindow", new[] { typeof(CrowdfundingInfoWindowController) } },
            { "CandidatesInfoWindow", new[] { typeof(CandidatesInfoWindowController) } },
            { "StoryInfoWindow", new[] { typeof(StoryInfoWindowController) } },
            { "StoryReadWindow", new[] { typeof(StoryReadWindowController) } },
            { "GameWindowNew", new[] { typeof(GameWindowController) } },
            { "FloorDetils", new[] { typeof(FloorDetils) } },
            { "NoticeFloorDetils", new[] { typeof(NoticeFloorDetils) } },
            { "AskGameWindow", new[] { typeof(AskGameWindowController) } },
            { "BuyCardInfoWindow", new[] { typeof(BuyCardWindowController) } },
            { "BuyCardCellMoreWindow", new[] { typeof(BuyCardCellMoreWindowController) } },
            { "ShowStoreGoodsInfoWindow", new[] { typeof(ShowStoreGoodsInfoWindowController) } },
            { "UserInfoChangeWindow", new[] { typeof(UserInfoChangeWindowController) } },
            { "SouvenirDetailWindow", new[] { typeof(SouvenirDetailWindow) } },
            { "SouvenirStoreDetailWindow", new[] { typeof(SouvenirDetailWindow) } },
            { "OrderDetailWindow", new[] { typeof(OrderDetailWindowController) } },
            { "ActiveWindow", new[] { typeof(ActiveWindowController) } },
            { "GameOCrowWindow", new[] { typeof(GameCrowWindowController) } },
            { "GameCrowDetailWindow", new[] { typeof(GameCrowDetailWindowController) } },
            { "spinePrefab", new[] { typeof(SpineController) } },
            { "NewTipsWindow", new[] { typeof(ShowNewTipsItem) } },
            { "FishWindow", new[] { typeof(FishWindowController) } },
            { "BigImageWindow", new[] { typeof(BigImageWindowController) } },
            { "BoxTipWindow", new[] { typeof(BoxTipWindowController) } },
            { "BuyCardTipWindow", new[] { typeof(SureBuyCardTipController) } },
            { "BuyWindow", new[] { typeof(BuyWindowController) } },
            { "CandidatesSendWindow", new[] { typeof(CandidatesSendWindowController) } },
            { "DeleteWindow", new[] { typeof(DeleteWindowController) } },
            { "GoToAskTipWindow", new[] { typeof(GoToAskTipWindowController) } },
            { "GuideWindow", new[] { typeof(GuideWindowController) } },
            { "GuideWindowCheck", new[] { typeof(GuideWindowCheckController) } },
            { "NewVersionWindow", new[] { typeof(NewVersionWindowController) } },
            { "NormalProtocolWindow", new[] { typeof(NormalProtocolWindowController) } },
            { "OpenBoxAnimation", new[] { typeof(OpenBoxAnimationController) } },
            { "OutAskTipWindow", new[] { typeof(OutAskWinController) } },
            { "OutTipWindow", new[] { typeof(OutTipController) } },
            { "PrizeTipWindow", new[] { typeof(PrizeWindowController) } },
            { "ProtocolWindow", new[] { typeof(ProtocolWindowController) } },
            { "ReportWindow", new[] { typeof(ReportWindowController) } },
            { "RewardTipWindow", new[] { typeof(RewardTipWindowController) } },
            { "ShareWindow", new[] { typeof(ShareWindowController) } },
            { "SingleTipWindow", new[] { typeof(SingleTipWindowController) } },
            { "TextTipWindow", new[] { typeof(TextTipWindowController) } },
            { "TicketBuyOrChangeWindow", new[] { typeof(ChangeMoneyWindowController) } },
            { "VistorLoginWindow", new[] { typeof(VistorLoginController) } },
            { "VoteItem", new[] { typeof(VoteItemController), typeof(UIWidget) } },
        };

        /// <summary>
        /// Assigned only in Boot and null before it. Every open window and tip hangs under this
        /// camera, so Show walks only its children and PathOf stops climbing when it reaches it.
        /// </summary>
        public static Camera UICamera { get; private set; }

        // Sets the paths, registers the prefabs and creates the first scene's objects.
        public static void Boot(string persistentDataPath)
        {
            // Both StreamingAssets and Resources are looked up beside the running program, not
            // beside the persistent data folder.
            string baseDir = AppContext.BaseDirectory;
            // Creates any missing parent folders as well, and does nothing if the folder already
            // exists.
            Directory.CreateDirectory(persistentDataPath);
            EngineLoop.Setup(baseDir, persistentDataPath, Path.Combine(baseDir, "StreamingAssets"), Path.Combine(baseDir, "Resources"));
            foreach (var prefab in Prefabs) EngineLoop.RegisterPrefab(prefab.Key, prefab.Value);
            EngineLoop.RegisterFieldValue(typeof(MyUIScrollView), "movement", UIScrollView.Movement.Vertical);
            EngineLoop.RegisterChildScripts("hotAuthorParent", typeof(PanelWorldHotAuthorController));
            EngineLoop.RegisterChildScripts("hotStoryParent", typeof(PanelWorldHotStoryController));
            EngineLoop.RegisterChildScripts("theScrollView", typeof(UIScrollView));
            EngineLoop.RegisterChildScripts("CardDetaileds", typeof(UILabel), typeof(LabelGoTo));
            EngineLoop.RegisterPlacement("myUIWrapContent", "myUIScrollView");
            EngineLoop.RegisterListLength("littleArray", 3);
            EngineLoop.RegisterHolder("CardDetaileds", "TextParent");
            EngineLoop.RegisterHolder("CardImage", "ImageParent");
            EngineLoop.RegisterHolder("VideoImg", "VideoParent");
            EngineLoop.RegisterListLength("topBarBackground", 4);
            EngineLoop.RegisterListLength("topBarTitle", 4);
            EngineLoop.RegisterListLength("topBarPoint", 4);
            EngineLoop.RegisterPlacement("parentWrapContent", "theScrollView");
            EngineLoop.RegisterPlacement("theScrollView", "allStoryParent");
            EngineLoop.RegisterListLength("AllWidgets", 8);
            EngineLoop.RegisterHolder("newName", "newAuthor");
            EngineLoop.RegisterHolder("newLv", "newLvBackground");
            EngineLoop.RegisterListLength("widgetList", 7);
            EngineLoop.RegisterEmptyField(typeof(ChapterImageItemController), "tempStoryReadWindowController");
            EngineLoop.RegisterHolder("likeNumberLabel", "likeButton");
            EngineLoop.RegisterPlacement("myUIWrapContent", "MainScroolView");
            EngineLoop.RegisterHolder("numberLabel", "noticePoint");
            EngineLoop.RegisterHolder("noticeNumber", "noticePoint");
            EngineLoop.RegisterListNames("BtnChangeScroll", "BtnDynamicImage", "BtnImage", "BtnPictureFrame", "BtnTitle");
            EngineLoop.RegisterListLength("infoObjList", 6);
            EngineLoop.RegisterListLength("imageList", 4);
            EngineLoop.RegisterHolder("headTexture", "head");
            EngineLoop.RegisterHolder("choosePanelSaleInfoLabel", "choosePanelSaleInfo");
            EngineLoop.RegisterHolder("OriginalPrice", "originalPriceParent");
            EngineLoop.RegisterListLength("rewardHeadList", 10);
            EngineLoop.RegisterListNames("chooseTypeList", "type0", "type1", "type2", "type3", "type4");
            EngineLoop.RegisterListLength("bloodList", 3);
            EngineLoop.RegisterHolder("nextLabel", "nextButton");
            EngineLoop.RegisterHolder("npcTipL", "npcLeft");
            EngineLoop.RegisterPlacement("npcL", "npcLeft");
            EngineLoop.RegisterHolder("npcTipR", "npcRight");
            EngineLoop.RegisterPlacement("npcR", "npcRight");
            EngineLoop.RegisterOwnObjectField(typeof(GameCrowJoinItem), "BtnAddCoin");
            EngineLoop.RegisterListLength("itemList", 3);
            EngineLoop.RegisterHolder("moneyPrizeLabel", "money");
            EngineLoop.RegisterHolder("ticketPrizeLabel", "ticket");
            EngineLoop.RegisterHolder("prizeParent", "prizeList");
            // Registers three matched pairs: adCenter with adScrollView, officeCenter with
            // officeScrollView, and storyCenter with storyScrollView. Each of those scroll views
            // also gets a UIScrollView.
            foreach (string carousel in new[] { "ad", "office", "story" })
            {
                EngineLoop.RegisterHolder(carousel + "Center", carousel + "ScrollView");
                EngineLoop.RegisterChildScripts(carousel + "ScrollView", typeof(UIScrollView));
            }
            EngineLoop.RegisterListLength("tagLabelList", 3);
            // Names the three entries tagLabelList0 to tagLabelList2 to match the list length of 3
            // set just above, pairing each with tag0 to tag2.
            for (int i = 0; i < 3; i++) EngineLoop.RegisterHolder("tagLabelList" + i, "tag" + i);
            // The MainCamera tag is Unity's marker for the main camera, so Camera.main finds this
            // object.
            GameObject camera = new GameObject("Camera");
            camera.tag = "MainCamera";
            UICamera = camera.AddComponent<Camera>();
            new GameObject("BackList").tag = "BackList";
            // Unity names an instantiated copy "Scene(Clone)". Renaming it back matters because
            // Find and Show match objects by the names along their path.
            GameObject scene = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene"));
            scene.name = "Scene";
        }

        // One touch command; returns what it prints.
        public static string Execute(string line)
        {
            // Splits into at most four words, and the last word keeps the rest of the line, spaces
            // included. For example, "send Win/Btn OnSet a b" becomes send, Win/Btn, OnSet and "a
            // b".
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-space line does nothing and prints nothing.
            if (words.Length == 0) return string.Empty;
            switch (words[0])
            {
                case "click":
                    // Need returns a usage text or null, so ?? goes on to Find only when a path
                    // was given. The result is then one of three things: a missing object, a tap
                    // that UITouch.Click reports as unanswered, or a half-second Run.
                    return Need(words, 2) ?? (Find(words[1]) is GameObject tapped ? (UITouch.Click(tapped) ? Run() : "nothing answers the tap on " + words[1]) : "no " + words[1]);
                case "send":
                    if (Need(words, 3) is string sendUsage) return sendUsage;
                    GameObject target = Find(words[1]);
                    if (target == null) return "no " + words[1];
                    // With RequireReceiver, Unity logs an error when no script on the target has a
                    // method of that name. The fourth word, if present, is passed as the single
                    // argument, after Argument has converted it.
                    if (words.Length > 3) target.SendMessage(words[2], Argument(target, words[2], words[3]), SendMessageOptions.RequireReceiver);
                    else target.SendMessage(words[2], SendMessageOptions.RequireReceiver);
                    return Run();
                case "type":
                    if (Need(words, 2) is string typeUsage) return typeUsage;
                    GameObject field = Find(words[1]);
                    UIInput input = field == null ? null : field.GetComponent<UIInput>();
                    if (input == null) return "no input " + words[1];
                    // typing on a label types into the input that shows it (an NGUI input's label)
                    if (field.GetComponents<UILabel>().Length > 0) input.label = field.GetComponents<UILabel>()[0];
                    // Splits the trimmed line again into at most three parts, so everything after
                    // the path, inner spaces included, becomes the input's value. "type Name" with
                    // no text sets the value to an empty string.
                    input.value = line.Trim().Split(' ', 3).Length > 2 ? line.Trim().Split(' ', 3)[2] : string.Empty;
                    return Run();
                case "drag":
                    if (Need(words, 3) is string dragUsage) return dragUsage;
                    GameObject dragged = Find(words[1]);
                    // The distance is parsed with the invariant culture, so "1.5" means one and a
                    // half whatever the machine's locale, and text that is not a number makes
                    // float.Parse throw.
                    return dragged == null ? "no " + words[1] : Drag(dragged, float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
                case "key":
                    // Always presses Escape, whatever words follow "key".
                    EngineLoop.PressKey(KeyCode.Escape);
                    return Run();
                case "wait":
                    // Defaults to one second of engine time and prints nothing.
                    EngineLoop.RunSeconds(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
                    return string.Empty;
                case "show":
                    return Show();
                case "quit":
                    // Main also stops reading input after "quit", so no further command runs.
                    EngineLoop.Quit();
                    return string.Empty;
                default:
                    return "unknown command " + words[0];
            }
        }

        // The argument as text; for a method that takes a GameObject (a button's inspector delegate passing the button), the child of that name.
        static object Argument(GameObject target, string method, string arg)
        {
            // Checks every method of every script on the target, public or not. The first method
            // with the given name and exactly one GameObject parameter makes the argument a child
            // path under the target, and a missing child yields null.
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
                foreach (System.Reflection.MethodInfo m in script.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject))
                        return target.transform.Find(arg)?.gameObject;
            // For any other method, the text itself is passed on unchanged.
            return arg;
        }

        // A finger pressed on the object, moved that far along its scroll view's axis (down or right for a positive
        // distance) over a few frames, then lifted: the scroll view's drag events, as NGUI sends them.
        static string Drag(GameObject target, float distance)
        {
            // Searches from the target upward, so pressing a cell inside a list drags the list's
            // scroll view.
            UIScrollView view = NGUITools.FindInParents<UIScrollView>(target);
            if (view == null) return "no scroll view at " + PathOf(target);
            const int steps = 5;
            // For a distance of 100 this gives five steps: (0, -20) when the view can move
            // vertically, otherwise (20, 0).
            Vector2 step = view.canMoveVertically ? new Vector2(0f, -distance / steps) : new Vector2(distance / steps, 0f);
            // The press has to come first, then each Drag, then the release, so the view gets the
            // same sequence a finger would give it.
            view.Press(true);
            for (int i = 0; i < steps; i++)
            {
                view.Drag(step);
                // One frame runs after each step so the view moves between steps rather than all
                // at once.
                EngineLoop.RunFrame();
            }
            view.Press(false);
            // Half a second more runs after the release, so whatever the release sets off is shown
            // before the command returns.
            return Run();
        }

        /// <summary>
        /// The count includes the command word itself: a count of 2 means the command plus a path.
        /// </summary>
        static string Need(string[] words, int count) => words.Length < count ? "usage: " + words[0] + " <path> ..." : null;

        static string Run()
        {
            // Every command that ends here prints nothing; its effect shows up only through a
            // later "show".
            EngineLoop.RunSeconds(0.5f);
            return string.Empty;
        }

        // The active object whose path (from the scene's root, or from the camera) ends with the given path.
        public static GameObject Find(string path)
        {
            GameObject found = null;
            // Adding "/" in front of both paths means only whole names match. "Win/OkBtn" ends
            // with "OkBtn" but not with "Btn". The first active match in depth-first order, root
            // by root, wins, and later matches are ignored.
            Walk(o => { if (found == null && o.activeInHierarchy && ("/" + PathOf(o)).EndsWith("/" + path)) found = o; });
            return found;
        }

        static void Walk(Action<GameObject> visit)
        {
            // Visits each object in EngineLoop.Roots and then, recursively, every descendant, each
            // before its children.
            foreach (GameObject root in EngineLoop.Roots) WalkFrom(root.transform, visit);
        }

        static void WalkFrom(Transform t, Action<GameObject> visit)
        {
            visit(t.gameObject);
            for (int i = 0; i < t.childCount; i++) WalkFrom(t.GetChild(i), visit);
        }

        static string PathOf(GameObject o)
        {
            string path = o.name;
            // Climbs up until it reaches the top or the UICamera. For example, an object at
            // Camera/LoginWindow/OkButton gets the path "LoginWindow/OkButton". UICamera must
            // already be set, which Boot does.
            for (Transform p = o.transform.parent; p != null && p != UICamera.transform; p = p.parent) path = p.name + "/" + path;
            return path;
        }

        // The screen: each active label's path and text, and each active texture's and named sprite's path and image, under the open windows and tips.
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            // Only objects under the camera are listed, so the listing follows the open windows
            // and tips in child order.
            for (int i = 0; i < UICamera.transform.childCount; i++)
            {
                WalkFrom(UICamera.transform.GetChild(i), o =>
                {
                    // The children are still walked, but for an inactive object activeInHierarchy
                    // is false for them too, so nothing under it is printed.
                    if (!o.activeInHierarchy) return;
                    foreach (UILabel label in o.GetComponents<UILabel>())
                        if (label.enabled && !string.IsNullOrEmpty(label.text)) sb.Append(PathOf(o)).Append(": ").Append(label.text.Replace("\n", "\\n")).Append('\n');
                    foreach (UITexture texture in o.GetComponents<UITexture>())
                        if (texture.enabled && texture.mainTexture != null) sb.Append(PathOf(o)).Append(": [image ").Append(texture.mainTexture.name).Append(' ').Append(texture.mainTexture.width).Append('x').Append(texture.mainTexture.height).Append("]\n");
                    foreach (UISprite sprite in o.GetComponents<UISprite>())
                        if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(PathOf(o)).Append(": [sprite ").Append(sprite.spriteName).Append("]\n");
                });
            }
            return sb.ToString();
        }

        public static void Main(string[] args)
        {
            // The first argument, if given, is the persistent data folder. Otherwise a
            // PersistentData folder beside the program is used.
            Boot(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "PersistentData"));
            // One second runs before the first command so the scene's startup work has taken place
            // by then.
            EngineLoop.RunSeconds(1f);
            string line;
            // Stops when input ends or when the engine has been asked to quit.
            while ((line = Console.ReadLine()) != null && !EngineLoop.QuitRequested)
            {
                // Each command is echoed with "> " so the output reads as a transcript.
                Console.WriteLine("> " + line);
                string output = Execute(line);
                // Output is always written ending in exactly one newline; an empty result writes
                // nothing at all.
                if (output.Length > 0) Console.Write(output.EndsWith("\n") ? output : output + "\n");
                // Returns without a second Quit, because Execute already called EngineLoop.Quit
                // for this command.
                if (line.Trim() == "quit") return;
            }
            EngineLoop.Quit();
        }
    }
}
