// Stand-in for the engine's script lifecycle (part of UnityEngine.dll): Awake/OnEnable/OnDisable/OnDestroy,
// SendMessage by reflection, Instantiate's copy, and the placeholder fill of prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();

        // A parameterless instance method of any access level on the type or its bases.
        internal static MethodInfo Callback(Type type, string name)
        {
            if (callbacks.TryGetValue((type, name), out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition) { m = mi; break; }
                if (m != null) break;
            }
            callbacks[(type, name)] = m;
            return m;
        }

        internal static bool Has(MonoBehaviour mb, string name) { return Callback(mb.GetType(), name) != null; }

        // Calls a script callback; an exception is logged and the engine goes on. IEnumerator results run as coroutines.
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Callback(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, null);
                if (r is IEnumerator routine && !mb.destroyed && mb.go != null && mb.go.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogEngineException(e.InnerException ?? e, mb);
            }
        }

        /// <summary>
        /// Unlike Unity, RequireComponent and DisallowMultipleComponent attributes are not
        /// consulted: no required component is added alongside the new one, and a second component
        /// of a type that allows only one is not refused.
        /// </summary>
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.destroyed) return null;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type == typeof(Transform))
            {
                Debug.LogEngineError("AddComponent asking for invalid type " + (type == null ? "null" : type.Name));
                return null;
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogEngineException(e.InnerException ?? e, go);
                return null;
            }
            c.gameObject = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go.isAsset) EngineLoop.AddBehaviour(mb);
            // Unity's AddComponent leaves serialized fields at their defaults; on a placeholder
            // object this stub first fills empty serialized fields with generated children and
            // registered values, so the script's Awake on the next line already sees them.
            if (go.isPlaceholder) Placeholders.Fill(c, go);
            if (mb != null && !go.isAsset && go.activeInHierarchy) Wake(mb);
            return c;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awakeCalled)
            {
                mb.awakeCalled = true;
                Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.enableCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        static void Subtree(GameObject go, bool activeOnly, List<GameObject> into)
        {
            if (activeOnly && !go.activeSelfFlag) return;
            into.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Subtree(c.gameObject, activeOnly, into);
        }

        static List<MonoBehaviour> Scripts(List<GameObject> objects)
        {
            List<MonoBehaviour> res = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb && !mb.destroyed) res.Add(mb);
            return res;
        }

        // The object has become active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            if (go.isAsset) return;
            List<GameObject> objs = new List<GameObject>();
            Subtree(go, true, objs);
            foreach (GameObject g in objs)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Wake(mb);
        }

        // The object has become inactive in the hierarchy: OnDisable, and its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            List<GameObject> objs = new List<GameObject>();
            objs.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Subtree(c.gameObject, true, objs);
            foreach (MonoBehaviour mb in Scripts(objs))
            {
                Sleep(mb);
                mb.StopAllCoroutines();
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || b.go == null || b.go.isAsset || !b.go.activeInHierarchy || mb.destroyed) return;
            if (b.enabledFlag) Wake(mb);
            else Sleep(mb);
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            List<GameObject> objs = new List<GameObject>();
            Subtree(go, false, objs);
            List<MonoBehaviour> scripts = Scripts(objs);
            if (!go.isAsset)
            {
                foreach (MonoBehaviour mb in scripts) Sleep(mb);
                foreach (MonoBehaviour mb in scripts)
                    if (mb.awakeCalled && !mb.destroyCalled)
                    {
                        mb.destroyCalled = true;
                        Call(mb, "OnDestroy");
                    }
            }
            Transform t = go.transform;
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            t.parentTransform = null;
            foreach (GameObject g in objs)
            {
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
                }
                g.destroyed = true;
                EngineLoop.RemoveSceneObject(g);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && c.go != null && !c.go.isAsset)
            {
                Sleep(mb);
                if (mb.awakeCalled && !mb.destroyCalled)
                {
                    mb.destroyCalled = true;
                    Call(mb, "OnDestroy");
                }
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
            c.destroyed = true;
            if (c.go != null) c.go.components.Remove(c);
        }
    }

    // SendMessage / BroadcastMessage / SendMessageUpwards by name, through reflection.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();

        // The method that takes the value (one parameter) or no parameter, of any access level, on the type or its bases.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            Type vt = value == null ? null : value.GetType();
            if (cache.TryGetValue((type, name, vt), out MethodInfo found)) return found;
            MethodInfo withArg = null, noArg = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length == 0) { if (noArg == null) noArg = mi; }
                    else if (ps.Length == 1 && withArg == null)
                    {
                        Type pt = ps[0].ParameterType;
                        if (value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value))
                            withArg = mi;
                    }
                }
                if (withArg != null || noArg != null) break;
            }
            found = value != null ? (withArg ?? noArg) : (noArg ?? withArg);
            cache[(type, name, vt)] = found;
            return found;
        }

        // Calls the method on every script of the object; true when one had it.
        static bool Deliver(GameObject go, string name, object value)
        {
            bool any = false;
            if (go.destroyed || !go.activeInHierarchy) return false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), name, value);
                if (m == null) continue;
                any = true;
                try
                {
                    // a method that returns IEnumerator runs as a coroutine, as in the engine
                    if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value }) is IEnumerator routine) mb.StartCoroutine(routine);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogEngineException(e.InnerException ?? e, c);
                }
            }
            return any;
        }

        static void Require(bool any, string name, SendMessageOptions options)
        {
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogEngineError("SendMessage " + name + " has no receiver!");
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            Require(Deliver(go, name, value), name, options);
        }

        internal static void Broadcast(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            List<GameObject> objs = new List<GameObject>();
            Collect(go, objs);
            foreach (GameObject g in objs) any |= Deliver(g, name, value);
            Require(any, name, options);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            if (!go.activeSelfFlag) return;
            into.Add(go);
            foreach (Transform c in go.transform.children) Collect(c.gameObject, into);
        }
    }

    // Instantiate: copies a GameObject hierarchy with its components' field values.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = CopyObjects(srcRoot, map, pairs);
            root.name = srcRoot.name + "(Clone)";
            foreach ((Component src, Component dst) in pairs) CopyFields(src, dst, map);

            Transform rt = root.transform, st = srcRoot.transform;
            if (parent != null && !parent.destroyed)
            {
                rt.parentTransform = parent;
                parent.children.Add(rt);
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent == null || worldPositionStays)
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            if (root.activeInHierarchy) Lifecycle.Activate(root);
            return map[original] as Object;
        }

        static GameObject CopyObjects(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject dst = new GameObject(src.name, false, true);
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.isPlaceholder = src.isPlaceholder;
            dst.placeholderDepth = src.placeholderDepth;
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy;
                try
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogEngineException(e.InnerException ?? e, c);
                    continue;
                }
                copy.gameObject = dst;
                dst.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                if (copy is MonoBehaviour mb) EngineLoop.AddBehaviour(mb);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.children)
            {
                if (child.destroyed) continue;
                GameObject cc = CopyObjects(child.gameObject, map, pairs);
                cc.transform.parentTransform = dt;
                dt.children.Add(cc.transform);
            }
            return dst;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
        }

        /// <summary>
        /// Every instance field declared below the engine base classes is copied here, private and
        /// non-serialized ones and dictionaries included; Unity's Instantiate copies only
        /// serialized fields, so the other fields of a Unity clone keep their initializer values.
        /// </summary>
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        /// <summary>
        /// A value that is not an Object, array, List or dictionary with a parameterless
        /// constructor is returned as it is, so a plain class instance is shared with the original;
        /// Unity's Instantiate gives the clone its own copy of a serializable class field.
        /// </summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object)
                return map.TryGetValue(value, out object m) ? m : value;
            Type vt = value.GetType();
            if (vt.IsArray && value is Array arr)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(RemapElement(arr.GetValue(i), map), i);
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object o in (IList)value) list.Add(RemapElement(o, map));
                return list;
            }
            if (value is IDictionary dict && vt.GetConstructor(Type.EmptyTypes) != null)
            {
                // a copy of its own, so that the clone does not share the original's table
                IDictionary copy = (IDictionary)Activator.CreateInstance(vt);
                foreach (DictionaryEntry e in dict) copy[e.Key] = RemapElement(e.Value, map);
                return copy;
            }
            return value;
        }

        static object RemapElement(object o, Dictionary<object, object> map)
        {
            return o is Object && map.TryGetValue(o, out object m) ? m : o;
        }
    }

    // Placeholder prefabs: serialized fields filled with children named after the fields.
    internal static class Placeholders
    {
        internal const int MaxDepth = 4;   // deep enough for a list under a tab of a window (e.g. PanelWorld1/hotAuthorParent/refreshPrefab/Panel/RefParent)

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static void Fill(Component c, GameObject go)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    object cur = f.GetValue(c);
                    bool toFill = cur is System.Collections.IList l && l.Count == 0 && EngineLoop.listLengths.ContainsKey(f.Name);
                    if (cur is Object o ? !o.destroyed : cur != null && !toFill) continue;
                    object v = Make(f, go);
                    if (v != null) f.SetValue(c, v);
                }
            }
            foreach (KeyValuePair<(Type script, string field), object> value in EngineLoop.fieldValues)
                if (value.Key.script.IsInstanceOfType(c))
                    for (Type t = c.GetType(); t != null; t = t.BaseType)
                        if (t.GetField(value.Key.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) f.SetValue(c, value.Value);
            // a registered placement whose sibling's field came later: the child moves under it now
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!EngineLoop.placements.TryGetValue(child.gameObject.name, out List<string> siblings)) continue;
                Transform under = go.transform.children.Find(s => s != child && siblings.Contains(s.gameObject.name));
                if (under == null) continue;
                go.transform.children.Remove(child);
                child.parentTransform = under;
                under.children.Add(child);
            }
        }

        static object Make(FieldInfo f, GameObject go)
        {
            Type ft = f.FieldType;
            if (ft == typeof(string)) return "";
            if (EngineLoop.emptyFields.Contains((f.DeclaringType, f.Name))) return null;
            if (EngineLoop.ownObjectFields.Contains((f.DeclaringType, f.Name)))
            {
                if (ft == typeof(GameObject)) return go;
                if (ft == typeof(Transform)) return go.transform;
                if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) return go.GetComponent(ft) ?? go.AddComponent(ft);
            }
            if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
            {
                // empty, unless the prefab data gives the list's length: then placeholders named field0, field1, ...
                Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                EngineLoop.listLengths.TryGetValue(f.Name, out int n);
                if (go.placeholderDepth >= MaxDepth || !(typeof(Object).IsAssignableFrom(et))) n = 0;
                Array items = Array.CreateInstance(et, n);
                EngineLoop.listNames.TryGetValue(f.Name, out string[] names);
                for (int i = 0; i < n; i++) items.SetValue(Element(et, names != null ? names[i] : f.Name + i, go), i);
                if (ft.IsArray) return items;
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(ft);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (typeof(Texture).IsAssignableFrom(ft) && ft.IsAssignableFrom(typeof(Texture2D)))
                return new Texture2D(2, 2) { name = f.Name };
            if (go.placeholderDepth >= MaxDepth) return null;
            // a field named like a prefab of the table holds that prefab (the code instantiates it)
            if (EngineLoop.prefabScripts.ContainsKey(f.Name) && (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)))
                return ft == typeof(GameObject) ? EngineLoop.Prefab(f.Name) : (object)EngineLoop.Prefab(f.Name).GetComponent(ft);
            if (ft == typeof(GameObject)) return Child(go, f.Name);
            if (ft == typeof(Transform)) return Child(go, f.Name).transform;
            if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
            {
                GameObject child = Child(go, f.Name);
                return child.GetComponent(ft) ?? child.AddComponent(ft);
            }
            return null;
        }

        static object Element(Type et, string name, GameObject go)
        {
            if (typeof(Texture).IsAssignableFrom(et)) return new Texture2D(2, 2) { name = name };
            GameObject child = Child(go, name);
            if (et == typeof(GameObject)) return child;
            if (et == typeof(Transform)) return child.transform;
            return typeof(Component).IsAssignableFrom(et) && !et.IsAbstract ? child.GetComponent(et) ?? child.AddComponent(et) : null;
        }

        // A child named after a field, with the scripts registered for that name; a registered placement puts the child
        // under the sibling the prefab would have had it under.
        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, parent.isAsset, true);
            child.isPlaceholder = true;
            child.placeholderDepth = parent.placeholderDepth + 1;
            Transform under = parent.transform;
            if (EngineLoop.placements.TryGetValue(name, out List<string> siblings))
                foreach (Transform s in parent.transform.children)
                    if (siblings.Contains(s.gameObject.name)) under = s;
            if (EngineLoop.holders.TryGetValue(name, out string holderName))
            {
                GameObject holder = new GameObject(holderName, parent.isAsset, true);
                holder.isPlaceholder = true;
                holder.placeholderDepth = parent.placeholderDepth + 1;
                if (EngineLoop.childScripts.TryGetValue(holderName, out Type[] holderScripts))
                    foreach (Type t in holderScripts) holder.AddComponent(t);
                holder.transform.parentTransform = under;
                under.children.Add(holder.transform);
                under = holder.transform;
            }
            child.transform.parentTransform = under;
            under.children.Add(child.transform);
            if (EngineLoop.childScripts.TryGetValue(name, out Type[] scripts))
                foreach (Type t in scripts) child.AddComponent(t);
            return child;
        }
    }
}
