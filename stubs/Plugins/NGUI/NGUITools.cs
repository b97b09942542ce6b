// Stand-in for NGUI's helpers: NGUITools, RealTime, EventDelegate, UICamera, plus UITouch (what a tap does, for the start's `click`).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>NGUI's static helpers that the scripts call.</summary>
public static class NGUITools
{
	/// <summary>Unparents a GameObject (so it leaves its grid/table at once) and destroys it.</summary>
	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	/// <summary>The first T on the object or on one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = Probe<T>(t.gameObject);
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>The T held by the object, or null (never adds one, unlike a placeholder's GetComponent).</summary>
	internal static T Probe<T>(GameObject go) where T : class
	{
		if (go == null) return null;
		Component[] comps = go.GetComponents<Component>();
		for (int i = 0; i < comps.Length; ++i)
		{
			T t = comps[i] as T;
			if (t != null && comps[i] != null) return t;
		}
		return null;
	}

	internal static List<T> ProbeAll<T>(GameObject go) where T : class
	{
		List<T> list = new List<T>();
		if (go == null) return list;
		Component[] comps = go.GetComponents<Component>();
		for (int i = 0; i < comps.Length; ++i)
		{
			T t = comps[i] as T;
			if (t != null && comps[i] != null) list.Add(t);
		}
		return list;
	}
}

/// <summary>NGUI's real-time clock. The stand-in engine has no time scale, so it follows Time.</summary>
public static class RealTime
{
	public static float time { get { return Time.time; } }
	public static float deltaTime { get { return Time.deltaTime; } }
}

/// <summary>A callback kept in NGUI's event lists (UIButton.onClick, UITweener.onFinished, UIEventTrigger...).</summary>
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;
	public bool oneShot = false;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCachedCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>Calls the callback, or the named method of the target (any access level, default arguments).</summary>
	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (Type type = mTarget.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo mi = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (mi == null) continue;
			ParameterInfo[] pars = mi.GetParameters();
			object[] args = new object[pars.Length];
			for (int i = 0; i < pars.Length; ++i)
				args[i] = pars[i].HasDefaultValue ? pars[i].DefaultValue : (pars[i].ParameterType.IsValueType ? Activator.CreateInstance(pars[i].ParameterType) : null);
			try
			{
				mi.Invoke(mTarget, args);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
			}
			return true;
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName);
		return false;
	}

	/// <summary>Executes every delegate of the list; one-shot ones are removed.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		List<EventDelegate> copy = new List<EventDelegate>(list);
		for (int i = 0; i < copy.Count; ++i)
		{
			EventDelegate del = copy[i];
			if (del == null) continue;
			try
			{
				del.Execute();
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
			if (del.oneShot) list.Remove(del);
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].mCachedCallback == callback && callback != null) return list[i];
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null || list.Contains(ev)) return;
		list.Add(ev);
	}
}

/// <summary>NGUI's event system: the stand-in keeps what the last tap left behind.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>Where the last touch hit.</summary>
	public static RaycastHit lastHit;

	/// <summary>World position of the last touch.</summary>
	public static Vector3 lastWorldPosition = Vector3.zero;
}

/// <summary>What a tap on an object does in NGUI (used by the start's `click` and the tests).</summary>
public static class UITouch
{
	/// <summary>
	/// Taps the object: UIEventListener.onClick, every enabled UIButton's onClick, every UIEventTrigger's onClick,
	/// then an OnClick message to its scripts. Returns whether anything handled the tap.
	/// </summary>
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;

		Vector3 pos = NGUIMath.LocalToWorld(go.transform, Vector3.zero);
		UICamera.lastWorldPosition = pos;
		RaycastHit hit = new RaycastHit();
		hit.point = pos;
		UICamera.lastHit = hit;

		bool handled = false;

		UIEventListener listener = NGUITools.Probe<UIEventListener>(go);
		if (listener != null && listener.onClick != null)
		{
			handled = true;
			listener.onClick(go);
		}

		if (go == null) return handled;
		foreach (UIButton button in NGUITools.ProbeAll<UIButton>(go))
		{
			if (!button.enabled || button.onClick.Count == 0) continue;
			handled = true;
			UIButton.current = button;
			EventDelegate.Execute(button.onClick);
			UIButton.current = null;
		}

		if (go == null) return handled;
		foreach (UIEventTrigger trigger in NGUITools.ProbeAll<UIEventTrigger>(go))
		{
			if (!trigger.enabled || trigger.onClick.Count == 0) continue;
			handled = true;
			UIEventTrigger.current = trigger;
			EventDelegate.Execute(trigger.onClick);
			UIEventTrigger.current = null;
		}

		if (go == null || !go.activeInHierarchy) return handled;
		foreach (MonoBehaviour mb in NGUITools.ProbeAll<MonoBehaviour>(go))
		{
			if (mb.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				handled = true;
				break;
			}
		}
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return handled;
	}
}
