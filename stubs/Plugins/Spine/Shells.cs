// Stand-in for the Spine runtime (a renderer): shell types.
namespace Spine { public class AnimationState { } public class SkeletonData { } }
namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour { }
    public class SkeletonDataAsset : UnityEngine.ScriptableObject { }
    public class AtlasAsset : UnityEngine.ScriptableObject { }
}
