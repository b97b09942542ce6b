/// <summary>
/// Shows the entry held in GameBaseManager.nowShowCrow in two tabbed panels, with a thumbnail
/// carousel and page dots, and a Spine animation whose outfit can be cycled. Start highlights the
/// first tab and requests the data. GetInfoSuccess then copies nowShowCrow into mInfo, wires the
/// tab buttons and builds the panel that activates ObjProjectsIntroduce. A tab click moves
/// BtnBackground under the chosen button, recolours both labels and rebuilds the matching panel.
/// FixedUpdate advances the carousel every maxTime seconds, and CallBack reveals the outfit button
/// once an animation load reports "ok".
/// </summary>
public class GameCrowWindowController : UnityEngine.MonoBehaviour {
 private GameCrowBaseInfoClass mInfo;
 private System.Collections.Generic.List<UITexture> ListMovieTexture = new System.Collections.Generic.List<UITexture>();
 private System.Collections.Generic.List<UISprite> ListTextureIndex = new System.Collections.Generic.List<UISprite>();
 public UILabel LabelTitle;
 public UnityEngine.GameObject BtnprojectIntroduce;
 public UnityEngine.GameObject BtnPrivilegeIntroduce;
 public UnityEngine.GameObject BtnChecknprojectIntroduce;
 public UnityEngine.GameObject BtnBackground;
 /// <summary>
 /// Active tab: 0 for BtnprojectIntroduce and 1 for BtnPrivilegeIntroduce. Its default of 0 matches
 /// the highlight that Start applies.
 /// </summary>
 private int currentWindow;
 public UnityEngine.GameObject ObjPrivilegeIntroduce;
 public UITexture ProjectIntroduce;
 public UILabel LabelProjectAddNum;
 public UnityEngine.GameObject ObjProjectsIntroduce;
 public UITexture PrivilegeInTroduce;
 public UILabel LabelPrivilegeAddNum;
 public UITexture movieTexture;
 public UISprite textureIndex;
 public UIGrid mgrid;
 public UIGrid indexGrid;
 /// <summary>
 /// Carousel position in ListMovieTexture; SetCenterItem advances it and wraps it back to 0.
 /// </summary>
 private int currentTextureIndex;
 private float tempTime = 2f;
 public UnityEngine.Transform AnimationParent;
 public UIScrollView mview;
 public UILabel LabelcurrentAnimIndex;
 private float maxTime = 2f;
 public UITexture AnimWaitTexture;
 public UnityEngine.GameObject BtnChange;
    void Start() {
          // The outfit button stays hidden and the wait image stays shown until CallBack receives
          // "ok".
          this.BtnChange.SetActive(false);
          this.AnimWaitTexture.gameObject.SetActive(true);
          GetServerDataControler.GDC.GetGameCrowInfo(this.gameObject, GameBaseManager.nowShowCrow.id, null, null);
          // Registers OnClickGoback as the back action, which returns to the WMS_Game state.
          CoroutineProvider.sInstance.theBack = new WindowManager.CallBack(this.OnClickGoback);
          this.BtnBackground.transform.parent = this.BtnprojectIntroduce.transform;
          this.BtnBackground.transform.localPosition = new UnityEngine.Vector3(0f, 6f, 0f);
          UILabel component = this.BtnprojectIntroduce.GetComponent<UILabel>();
          UnityEngine.Color color = new UnityEngine.Color32(0xff, 0xff, 0xff, 0xff);
          component.color = color;
          component = this.BtnPrivilegeIntroduce.GetComponent<UILabel>();
          color = new UnityEngine.Color32(0x8d, 0x8d, 0x8d, 0xff);
          component.color = color;
          return;
    }
    
    public void OnClickProjectWindow(UnityEngine.GameObject go) {
          // A repeat click on the active tab does nothing, so the panel is not rebuilt and its
          // downloads are not queued again.
          if (this.currentWindow != 0) {
             this.currentWindow = 0;
             this.BtnBackground.transform.parent = this.BtnprojectIntroduce.transform;
             this.BtnBackground.transform.localPosition = new UnityEngine.Vector3(0f, 6f, 0f);
             UILabel component = this.BtnprojectIntroduce.GetComponent<UILabel>();
             UnityEngine.Color color = new UnityEngine.Color32(0xff, 0xff, 0xff, 0xff);
             component.color = color;
             component = this.BtnPrivilegeIntroduce.GetComponent<UILabel>();
             color = new UnityEngine.Color32(0x8d, 0x8d, 0x8d, 0xff);
             component.color = color;
             // Tab 0 is rebuilt with InitPrivilegeIntroduce, the method that activates
             // ObjProjectsIntroduce.
             this.InitPrivilegeIntroduce();
          }
          return;
    }
    
    public void OnClickPrivilegeWindow(UnityEngine.GameObject go) {
          if (this.currentWindow != 1) {
             this.currentWindow = 1;
             this.BtnBackground.transform.parent = this.BtnPrivilegeIntroduce.transform;
             this.BtnBackground.transform.localPosition = new UnityEngine.Vector3(0f, 6f, 0f);
             UILabel component = this.BtnprojectIntroduce.GetComponent<UILabel>();
             UnityEngine.Color color = new UnityEngine.Color32(0x8d, 0x8d, 0x8d, 0xff);
             component.color = color;
             component = this.BtnPrivilegeIntroduce.GetComponent<UILabel>();
             color = new UnityEngine.Color32(0xff, 0xff, 0xff, 0xff);
             component.color = color;
             // Tab 1 is rebuilt with InitprojectIntroduce, which activates ObjPrivilegeIntroduce.
             this.InitprojectIntroduce();
          }
          return;
    }
    
    public void InitprojectIntroduce() {
          this.ObjPrivilegeIntroduce.SetActive(true);
          this.ObjProjectsIntroduce.SetActive(false);
          // The texture takes PreInfoH as its height, and the container is sized to 0xbe (190)
          // plus that height, so PreInfoH 500 gives a container 690 high.
          this.PrivilegeInTroduce.height = (int)this.mInfo.PreInfoH;
          ToolScript.AddTextureToDownloadList(this.PrivilegeInTroduce, this.mInfo.PreInfo);
          this.ObjPrivilegeIntroduce.GetComponent<UIWidget>().height = 0xbe + this.PrivilegeInTroduce.height;
          this.LabelProjectAddNum.text = "当前已有" + this.mInfo.joinNumber.ToString() + "人参与其中并成为了特权阶级";
          // After resizing, ResetPosition returns the scroll view to the start of the new content.
          this.mview.ResetPosition();
          return;
    }
    
    public void InitPrivilegeIntroduce() {
          this.ObjPrivilegeIntroduce.SetActive(false);
          this.ObjProjectsIntroduce.SetActive(true);
          this.ProjectIntroduce.height = (int)this.mInfo.programInfoH;
          ToolScript.AddTextureToDownloadList(this.ProjectIntroduce, this.mInfo.programInfo);
          // Same sizing with a base of 0x404 (1028), so programInfoH 300 yields 1328.
          this.ObjProjectsIntroduce.GetComponent<UIWidget>().height = 0x404 + this.ProjectIntroduce.height;
          this.LabelPrivilegeAddNum.text = "当前已有" + this.mInfo.joinNumber.ToString() + "人参与其中并成为了特权阶级";
          // Thumbnails and dots from an earlier build are destroyed and both lists emptied first,
          // so switching tabs again does not stack duplicates.
          ToolScript.DestoryGameobjectList(this.ListMovieTexture);
          ToolScript.DestoryGameobjectList(this.ListTextureIndex);
          this.ListMovieTexture.Clear();
          this.ListTextureIndex.Clear();
          // Each videoList entry adds one thumbnail and one dot, so both lists keep the same
          // length and order.
          for (int num = 0; num < this.mInfo.videoList.Count; num++) {
                this.InitMovieTexture(this.mInfo.videoList[num].imageUrl, num);
          }
          this.mgrid.Reposition();
          this.indexGrid.Reposition();
          if ((this.ListMovieTexture.Count > 0) && (this.ListMovieTexture[this.currentTextureIndex] != null)) {
                this.mgrid.GetComponent<UICenterOnChild>().CenterOn(this.ListMovieTexture[0].transform);
          }
          // Highlights the first dot, since InitMovieTexture gives every dot the plain sprite.
          if (this.ListTextureIndex.Count >= 1) {
                this.ListTextureIndex[0].spriteName = "mxdt_dian_tpgd";
          }
          // The counter is built from nowClothNumber before GetNextCloth is called. With
          // nowClothNumber 0 and three outfits it shows "1/3".
          this.LabelcurrentAnimIndex.text = (this.mInfo.nowClothNumber + 1).ToString() + "/" + this.mInfo.normalCloth.Count.ToString();
          ToolScript.AddSpineToDownload(this.AnimationParent, new UnityEngine.Vector3(50f, 50f, 1f), this.mInfo, this.mInfo.GetNextCloth(), true, new WindowManager.CallBackIn(this.CallBack));
          this.mview.ResetPosition();
          return;
    }
    
    private void CallBack(string msg) {
          // On any other message the wait image stays up and the outfit button keeps its current
          // visibility.
          if (msg != "ok") {
                UnityEngine.Debug.Log("加载动画失败");
          } else {
                this.AnimWaitTexture.gameObject.SetActive(false);
                this.BtnChange.SetActive(true);
          }
          return;
    }
    
    private void InitMovieTexture(string Url, int index) {
          UITexture gInfo = UnityEngine.Object.Instantiate<UITexture>(this.movieTexture);
          // The clone's name holds its videoList index, which OnClickMovieTexture parses back to
          // pick the video URL.
          gInfo.gameObject.name = index.ToString();
          gInfo.transform.parent = this.mgrid.transform;
          gInfo.transform.localPosition = UnityEngine.Vector3.zero;
          gInfo.transform.localScale = UnityEngine.Vector3.one;
          gInfo.gameObject.SetActive(true);
          ToolScript.AddTextureToDownloadList(gInfo, this.mInfo.videoList[index].imageUrl);
          UIEventListener.Get(gInfo.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickMovieTexture);
          this.ListMovieTexture.Add(gInfo);
          UISprite component = UnityEngine.Object.Instantiate<UISprite>(this.textureIndex);
          component.gameObject.name = index.ToString();
          component.transform.parent = this.indexGrid.transform;
          component.transform.localPosition = UnityEngine.Vector3.zero;
          component.transform.localScale = UnityEngine.Vector3.one;
          component.spriteName = "mxdt_dian_tpgd2";
          component.gameObject.SetActive(true);
          this.ListTextureIndex.Add(component);
          return;
    }
    
    private void SetCenterItem() {
          // With zero or one thumbnail there is nothing to rotate, so the index and dots are left
          // alone.
          if (this.ListMovieTexture.Count > 1) {
                this.currentTextureIndex++;
                // The index wraps around: with three thumbnails it goes 0, 1, 2, 0.
                if (this.currentTextureIndex >= this.ListMovieTexture.Count) {
                      this.currentTextureIndex = 0;
                }
                this.mgrid.GetComponent<UICenterOnChild>().CenterOn(this.ListMovieTexture[this.currentTextureIndex].transform);
                // Every dot is reset before the current one is highlighted, so only one shows the
                // selected sprite.
                for (int num = 0; num < this.ListTextureIndex.Count; num++) {
                      this.ListTextureIndex[num].spriteName = "mxdt_dian_tpgd2";
                }
                this.ListTextureIndex[this.currentTextureIndex].spriteName = "mxdt_dian_tpgd";
          }
          return;
    }
    
    public void OnClickChangeCloth() {
          // Uses the same counter and animation request as the initial build, and each click calls
          // GetNextCloth again.
          this.LabelcurrentAnimIndex.text = (this.mInfo.nowClothNumber + 1).ToString() + "/" + this.mInfo.normalCloth.Count.ToString();
          ToolScript.AddSpineToDownload(this.AnimationParent, new UnityEngine.Vector3(50f, 50f, 1f), this.mInfo, this.mInfo.GetNextCloth(), true, new WindowManager.CallBackIn(this.CallBack));
          return;
    }
    
    public void OnCLickGoToDetails() {
          WindowManager.sInstance.ChangeState(WindowManagerState.WMS_GameCrowDetail, true);
          return;
    }
    
    public void OnClickGoback() {
          WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Game, true);
          return;
    }
    
    public void OnClickMovieTexture(UnityEngine.GameObject go) {
          // The GameObject name, set in InitMovieTexture, is parsed as the videoList index.
          ToolScript.OpenURL(this.mInfo.videoList[int.Parse(go.name)].videoUrl);
          return;
    }
    
    private void FixedUpdate() {
          // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so with maxTime 2 the
          // carousel steps about every two seconds. It also runs before the data arrives, when
          // SetCenterItem does nothing.
          this.tempTime -= UnityEngine.Time.deltaTime;
          if (this.tempTime < 0f) {
                this.tempTime = this.maxTime;
                this.SetCenterItem();
          }
          return;
    }
    
    public void GetInfoSuccess() {
          // Without a current entry, mInfo stays unset and no tab buttons are wired, so the
          // handlers that read mInfo cannot be reached.
          if (GameBaseManager.nowShowCrow != null) {
                this.mInfo = GameBaseManager.nowShowCrow;
          } else {
                return;
          }
          this.LabelTitle.text = "参与支持" + this.mInfo.title + "的故事";
          UIEventListener.Get(this.BtnprojectIntroduce).onClick = new UIEventListener.VoidDelegate(this.OnClickProjectWindow);
          UIEventListener.Get(this.BtnPrivilegeIntroduce).onClick = new UIEventListener.VoidDelegate(this.OnClickPrivilegeWindow);
          // BtnChecknprojectIntroduce opens the same tab as BtnPrivilegeIntroduce.
          UIEventListener.Get(this.BtnChecknprojectIntroduce).onClick = new UIEventListener.VoidDelegate(this.OnClickPrivilegeWindow);
          this.InitPrivilegeIntroduce();
          return;
    }
    
    public void GetInfoFail() {
          // Only an error tip is shown; the wait image stays and no buttons are wired.
          WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
          return;
    }
}
