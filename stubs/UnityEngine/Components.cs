// Stand-in for the engine's built-in components (UnityEngine.dll): Camera, colliders, renderers, audio; and UnityException.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    // An orthographic UI camera over the screen.
    public class Camera : Behaviour
    {
        // The first enabled camera tagged "MainCamera", as in the engine.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                        if (c is Camera cam && !cam.destroyed && cam.enabledFlag) return cam;
                }
                return null;
            }
        }

        public float orthographicSize { get; set; } = 1f;

        // Screen pixels <-> world: the camera shows orthographicSize world units above and below its centre.
        float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 d = Vector3.Scale(transform.InverseTransformPoint(world), transform.lossyScale);
            float upp = UnitsPerPixel;
            return new Vector3(d.x / upp + Screen.width / 2f, d.y / upp + Screen.height / 2f, d.z);
        }

    }

    // What a ray hit (NGUI's UICamera keeps the last one).
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    // Plays nothing: there is no sound here.
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }
}
