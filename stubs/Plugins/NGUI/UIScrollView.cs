// Stand-in for NGUI's scrolling: UIScrollView, SpringPanel, UIDragScrollView (moves the panel and its clipping, calls back the scripts' notifications).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public Vector2 customMovement = new Vector2(1f, 0f);

	/// <summary>Momentum of the content, decaying each frame.</summary>
	public Vector3 currentMomentum = Vector3.zero;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	/// <summary>The UICenterOnChild that recenters this view when a drag ends.</summary>
	[System.NonSerialized]
	public UICenterOnChild centerOnChild;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected bool mPressed = false;
	protected bool mDragStarted = false;
	protected bool mMoving = false;
	protected bool mCalculatedBounds = false;
	NGUIRect mRect;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	/// <summary>Area of the content's widgets in the panel's space.</summary>
	public virtual Bounds bounds
	{
		get
		{
			NGUIRect r = contentRect;
			return new Bounds(r.center, r.size);
		}
	}

	internal NGUIRect contentRect
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mRect = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
			}
			return mRect;
		}
	}

	protected virtual void Awake()
	{
		mTrans = transform;
		mPanel = GetComponent<UIPanel>();
	}

	/// <summary>The content changed: bounds are computed again on next use.</summary>
	public void InvalidateBounds()
	{
		mCalculatedBounds = false;
	}

	public void DisableSpring()
	{
		SpringPanel sp = NGUITools.Probe<SpringPanel>(gameObject);
		if (sp != null) sp.enabled = false;
	}

	public bool RestrictWithinBounds(bool instant)
	{
		return RestrictWithinBounds(instant, true, true);
	}

	/// <summary>Brings the content back inside the clipping area (springing, unless instant).</summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		if (panel == null) return false;
		NGUIRect b = contentRect;
		Vector3 constraint = mPanel.CalculateConstrainOffset(new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y));
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;
		if (constraint.x * constraint.x + constraint.y * constraint.y > 0.1f)
		{
			if (!instant && dragEffect == DragEffect.MomentumAndSpring)
			{
				Vector3 pos = transform.localPosition + constraint;
				pos.x = Mathf.Round(pos.x);
				pos.y = Mathf.Round(pos.y);
				SpringPanel.Begin(mPanel.gameObject, pos, 8f);
				mMoving = true;
			}
			else
			{
				MoveRelative(constraint);
				currentMomentum = Vector3.zero;
			}
			return true;
		}
		return false;
	}

	/// <summary>Scrolls to a relative position: (0,0) top-left ... (1,1) bottom-right of the content.</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		DisableSpring();
		NGUIRect b = contentRect;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = mPanel.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;
		float ox = NGUIMath.LerpUnclamped(left, right, x);
		float oy = NGUIMath.LerpUnclamped(top, bottom, y);
		if (!updateScrollbars)
		{
			Transform t = transform;
			Vector3 pos = t.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			t.localPosition = pos;
		}
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;
		Vector4 cr = mPanel.baseClipRegion;
		mPanel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
	}

	/// <summary>Back to the start of the content (its top-left by default).</summary>
	public void ResetPosition()
	{
		if (!NGUITools.GetActive(this)) return;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Moves the content by that much, the clipping following it.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		Transform t = transform;
		t.localPosition = t.localPosition + relative;
		if (panel == null) return;
		Vector2 co = mPanel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		mPanel.clipOffset = co;
	}

	/// <summary>A press (true) or release (false) on the view: a release ends the drag and brings the content back.</summary>
	public void Press(bool pressed)
	{
		if (pressed)
		{
			currentMomentum = Vector3.zero;
			DisableSpring();
			mPressed = true;
			return;
		}
		mPressed = false;
		if (centerOnChild != null && centerOnChild.enabled)
			centerOnChild.Recenter();
		else if (restrictWithinPanel)
			RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
		if (mDragStarted)
		{
			mDragStarted = false;
			if (onDragFinished != null) onDragFinished();
		}
		mMoving = true;
	}

	/// <summary>A finger's move on the pressed view: the first one starts the drag; the content follows along the view's axes.</summary>
	public void Drag(Vector2 delta)
	{
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
	}

	/// <summary>Decays the momentum and reports the end of a movement once the content is at rest.</summary>
	protected virtual void LateUpdate()
	{
		if (mPressed || !mMoving) return;
		float delta = RealTime.deltaTime;
		if (currentMomentum.x * currentMomentum.x + currentMomentum.y * currentMomentum.y > 0.0001f)
		{
			MoveRelative(currentMomentum * delta);
			float keep = (float)System.Math.Pow(0.5, delta * 9.0);
			currentMomentum = currentMomentum * keep;
			return;
		}
		currentMomentum = Vector3.zero;
		SpringPanel sp = NGUITools.Probe<SpringPanel>(gameObject);
		if (sp != null && sp.enabled) return;
		mMoving = false;
		if (onStoppedMoving != null) onStoppedMoving();
	}
}

/// <summary>Springs a panel towards a position, moving its clipping with it.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	protected virtual void Update()
	{
		Transform t = transform;
		UIPanel panel = NGUITools.Probe<UIPanel>(gameObject);
		bool trigger = false;
		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, RealTime.deltaTime);
		Vector3 d = after - target;
		if (d.x * d.x + d.y * d.y + d.z * d.z < 0.01f)
		{
			after = target;
			enabled = false;
			trigger = true;
		}
		t.localPosition = after;
		if (panel != null)
		{
			Vector2 cr = panel.clipOffset;
			cr.x -= after.x - before.x;
			cr.y -= after.y - before.y;
			panel.clipOffset = cr;
		}
		if (trigger && onFinished != null)
		{
			current = this;
			onFinished();
			current = null;
		}
	}

	/// <summary>Starts (or retargets) the spring of that object's panel.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.Probe<SpringPanel>(go);
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Lets drags on an item move its scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	protected virtual void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}
}
