// Stand-in for UnityEngine.UI.Image (Unity's UI package): a graphic component; src/ only holds a reference to one.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { }
}
