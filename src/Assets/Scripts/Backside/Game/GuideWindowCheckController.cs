/// <summary>
/// Reacts to two buttons. Create shows a visitor-login tip when AllTempData marks a visitor and a
/// join tip otherwise, and close destroys this GameObject.
/// </summary>
public class GuideWindowCheckController : UnityEngine.MonoBehaviour {
    void Start() {
          return;
    }
    
    void Update() {
          return;
    }
    
    public void OnClickCreat() {
          if (AllTempData.sInstance.isVisitor) {
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin, (WindowManager.CallBack)null, (UITexture)null);
          } else {
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_JoinCrow, (WindowManager.CallBack)null, (UITexture)null);
          }
          return;
    }
    
    public void OnClickClose() {
          UnityEngine.Object.Destroy(this.gameObject);
          return;
    }
}
