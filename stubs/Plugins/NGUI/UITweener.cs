// Stand-in for NGUI's tweens: UITweener and TweenPosition/Rotation/Scale/Alpha, run over frames and calling onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;

	/// <summary>Run when a Once tween reaches its end.</summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	/// <summary>Progress per second, signed by the direction.</summary>
	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				float a = duration > 0f ? 1f / duration : 1000f;
				mAmountPerDelta = mAmountPerDelta < 0f ? -a : a;
			}
			return mAmountPerDelta;
		}
	}

	protected virtual void Start()
	{
		Update();
	}

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)System.Math.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor < 0f ? 0f : (mFactor > 1f ? 1f : mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				EventDelegate.Execute(onFinished);
				current = before;
			}
		}
		else Sample(mFactor, false);
	}

	/// <summary>Applies the tween at that point (0..1) through its easing.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
		if (method == Method.EaseIn)
		{
			val = 1f - (float)System.Math.Sin(0.5 * System.Math.PI * (1f - val));
		}
		else if (method == Method.EaseOut)
		{
			val = (float)System.Math.Sin(0.5 * System.Math.PI * val);
		}
		else if (method == Method.EaseInOut)
		{
			const float pi2 = (float)(System.Math.PI * 2.0);
			val = val - (float)System.Math.Sin(val * pi2) / pi2;
		}
		OnUpdate(val, isFinished);
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	/// <summary>Runs the tween forward or backward from where it is.</summary>
	public void Play(bool forward)
	{
		mAmountPerDelta = System.Math.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}

	/// <summary>Back to the start of the current direction; the next Play starts over (delay included).</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

/// <summary>Moves the object's local position from 'from' to 'to'.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}

/// <summary>Turns the object from 'from' to 'to' (Euler angles).</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localEulerAngles = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}

/// <summary>Scales the object from 'from' to 'to'.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}

/// <summary>Fades the object's widget or panel from 'from' to 'to'.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = NGUITools.Probe<UIRect>(gameObject);
		if (rect == null)
		{
			UIRect[] rects = GetComponentsInChildren<UIRect>(true);
			if (rects.Length > 0) rect = rects[0];
		}
		if (rect != null) rect.alpha = from + (to - from) * factor;
	}
}
