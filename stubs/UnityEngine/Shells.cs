// Stand-in for the Unity engine (UnityEngine.dll): shell types, filled by the engine stand-in's files.
namespace UnityEngine
{
    public class Object { }
    public class Component : Object { }
    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
    public class GameObject : Object { }
    public class Transform : Component { }
    public class Collider : Component { }
    public class BoxCollider : Collider { }
    public class AudioSource : Behaviour { }
    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class TextAsset : Object { }
    public class Shader : Object { }
    public class GUISkin : Object { }
    public class AssetBundle : Object { }
    public class ScriptableObject : Object { }
    public class WWW { }
    public class WWWForm { }
    public struct Vector2 { }
    public struct Vector3 { }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public class HideInInspector : System.Attribute { }
    public class ContextMenu : System.Attribute { public ContextMenu(string name) { } }
    public class AddComponentMenu : System.Attribute { public AddComponentMenu(string name) { } }
}
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { }
}
