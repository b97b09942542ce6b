// Stand-in for NGUI's input widgets: UIEventListener, UIEventTrigger, UIButtonColor, UIButton, UIInput, UIProgressBar, UISlider (they hold the scripts' delegates and values; UITouch.Click taps them).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Holds the delegates a script sets on an object (UIEventListener.Get(go).onClick = ...).</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>The listener of that object, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = NGUITools.Probe<UIEventListener>(go);
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>Lists of EventDelegates run on the object's events.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
}

/// <summary>Base of buttons.</summary>
public class UIButtonColor : UIWidgetContainer
{
}

/// <summary>A button: its onClick list runs on a tap; its sprite shows normalSprite.</summary>
public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	string mNormalSprite;

	/// <summary>The sprite shown in the normal state; setting it changes the button's UISprite.</summary>
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite sp = NGUITools.Probe<UISprite>(gameObject);
				if (sp != null) mNormalSprite = sp.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite sp = NGUITools.Probe<UISprite>(gameObject);
			if (sp != null) sp.spriteName = value;
		}
	}
}

/// <summary>A text field: holds its value and shows it in its label.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mValue = "";
	string mDefaultText;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label == null) return;
			if (mDefaultText == null) mDefaultText = label.text;
			label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
		}
	}
}

/// <summary>A bar showing a value from 0 to 1.</summary>
public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

/// <summary>A draggable progress bar.</summary>
public class UISlider : UIProgressBar
{
}
