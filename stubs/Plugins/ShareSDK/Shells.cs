// Stand-in for ShareSDK (sign-in and share service): shell types.
namespace cn.sharesdk.unity3d
{
    public class ShareSDK : UnityEngine.MonoBehaviour { }
    public enum PlatformType { }
    public enum ResponseState { }
    public class ShareContent { }
}
