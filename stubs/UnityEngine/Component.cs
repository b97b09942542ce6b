// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (UnityEngine.dll).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } internal set { go = value; } }

        /// <summary>
        /// Gives null when no GameObject is attached; in Unity every component has a GameObject and
        /// so a transform.
        /// </summary>
        public Transform transform { get { return go == null ? null : go.transform; } }

        /// <summary>
        /// With no GameObject attached, this stub keeps the name on the component itself; in Unity
        /// it is always the GameObject's name.
        /// </summary>
        public override string name
        {
            get { return go == null ? base.name : go.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return go.GetComponent(type); }

        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        public Component[] GetComponents(Type type) { return go.GetComponents(type); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }

        public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }

        internal override void DestroyNow() { Lifecycle.DestroyComponent(this); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Lifecycle.EnabledChanged(this);
            }
        }

    }
}
