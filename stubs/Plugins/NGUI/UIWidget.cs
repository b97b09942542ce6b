// Stand-in for NGUI's widgets: UIRect, UIWidget, UIBasicSprite, UISprite, UITexture (state kept, anchors followed; nothing is drawn).
using UnityEngine;

/// <summary>Base of widgets and panels: alpha, corners and the four anchors.</summary>
public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: a target, a relative point of the target's side (0..1) and a pixel offset.</summary>
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;
		internal UIRect owner;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}
	}

	AnchorPoint mLeft, mRight, mBottom, mTop;

	public AnchorPoint leftAnchor { get { return Own(ref mLeft, 0f); } }
	public AnchorPoint rightAnchor { get { return Own(ref mRight, 1f); } }
	public AnchorPoint bottomAnchor { get { return Own(ref mBottom, 0f); } }
	public AnchorPoint topAnchor { get { return Own(ref mTop, 1f); } }

	/// <summary>This rect's own anchor point (an Instantiate copy gets its own, not the original's).</summary>
	AnchorPoint Own(ref AnchorPoint ap, float relative)
	{
		if (ap == null) ap = new AnchorPoint(relative);
		if (ap.owner != this)
		{
			AnchorPoint copy = new AnchorPoint(ap.relative);
			copy.target = ap.target;
			copy.absolute = ap.absolute;
			copy.owner = this;
			ap = copy;
		}
		return ap;
	}

	public abstract float alpha { get; set; }

	/// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public abstract Vector3[] worldCorners { get; }

	public bool isAnchored
	{
		get { return (mLeft != null && mLeft.target) || (mRight != null && mRight.target) || (mTop != null && mTop.target) || (mBottom != null && mBottom.target); }
	}

	/// <summary>Left, bottom, right, top of the target's area in the given transform's space (a plain transform is a point).</summary>
	internal static void GetSides(Transform target, Transform space, out float left, out float bottom, out float right, out float top)
	{
		UIRect rect = NGUITools.Probe<UIRect>(target.gameObject);
		if (rect != null)
		{
			Vector3[] wc = rect.worldCorners;
			Vector3 bl = NGUIMath.WorldToLocal(space, wc[0]);
			Vector3 tr = NGUIMath.WorldToLocal(space, wc[2]);
			left = bl.x;
			bottom = bl.y;
			right = tr.x;
			top = tr.y;
			return;
		}
		Vector3 p = NGUIMath.WorldToLocal(space, NGUIMath.LocalToWorld(target, Vector3.zero));
		left = right = p.x;
		bottom = top = p.y;
	}
}

/// <summary>A rectangle of the UI with colour, size, depth and pivot.</summary>
public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;

	/// <summary>Whether a BoxCollider on the widget follows its size.</summary>
	public bool autoResizeBoxCollider = false;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			int w = value < 2 ? 2 : value;
			if (w == mWidth) return;
			mWidth = w;
			OnResize();
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int h = value < 2 ? 2 : value;
			if (h == mHeight) return;
			mHeight = h;
			OnResize();
		}
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Changing the pivot keeps the widget where it is on screen, as in NGUI.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			Vector3 before = NGUIMath.LocalToWorld(transform, LocalCorner(0));
			mPivot = value;
			Vector3 after = NGUIMath.LocalToWorld(transform, LocalCorner(0));
			Transform t = transform;
			Vector3 pos = t.localPosition;
			Vector3 lb = t.parent != null ? NGUIMath.WorldToLocal(t.parent, before) : before;
			Vector3 la = t.parent != null ? NGUIMath.WorldToLocal(t.parent, after) : after;
			t.localPosition = new Vector3(pos.x + lb.x - la.x, pos.y + lb.y - la.y, pos.z);
		}
	}

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	/// <summary>Corner i (0 bottom-left, 1 top-left, 2 top-right, 3 bottom-right) in local space.</summary>
	internal Vector3 LocalCorner(int i)
	{
		Vector2 po = pivotOffset;
		float x0 = -po.x * mWidth;
		float y0 = -po.y * mHeight;
		float x1 = x0 + mWidth;
		float y1 = y0 + mHeight;
		switch (i)
		{
			case 0: return new Vector3(x0, y0, 0f);
			case 1: return new Vector3(x0, y1, 0f);
			case 2: return new Vector3(x1, y1, 0f);
			default: return new Vector3(x1, y0, 0f);
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = new Vector3[4];
			for (int i = 0; i < 4; ++i) c[i] = NGUIMath.LocalToWorld(transform, LocalCorner(i));
			return c;
		}
	}

	/// <summary>Size (and position) snapped to whole pixels.</summary>
	public virtual void MakePixelPerfect()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3((float)System.Math.Round(pos.x), (float)System.Math.Round(pos.y), (float)System.Math.Round(pos.z));
	}

	/// <summary>Marks the widget as changed (its geometry is rebuilt).</summary>
	public virtual void MarkAsChanged() { }

	/// <summary>Anchors all four sides to the target's sides, keeping the current offsets.</summary>
	public void SetAnchor(Transform t)
	{
		if (t == null)
		{
			leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = null;
			return;
		}
		Transform space = transform.parent;
		float l, b, r, tp;
		GetSides(t, space, out l, out b, out r, out tp);
		Vector3 pos = transform.localPosition;
		Vector3 c0 = LocalCorner(0);
		Vector3 c2 = LocalCorner(2);
		leftAnchor.Set(t, 0f, pos.x + c0.x - l);
		rightAnchor.Set(t, 1f, pos.x + c2.x - r);
		bottomAnchor.Set(t, 0f, pos.y + c0.y - b);
		topAnchor.Set(t, 1f, pos.y + c2.y - tp);
	}

	public void SetAnchor(GameObject go)
	{
		SetAnchor(go != null ? go.transform : null);
	}

	protected virtual void OnResize()
	{
		if (autoResizeBoxCollider) ResizeCollider();
	}

	/// <summary>Fits the BoxCollider (if any) to the widget.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = NGUITools.Probe<BoxCollider>(gameObject);
		if (box == null) return;
		Vector3 c0 = LocalCorner(0);
		Vector3 c2 = LocalCorner(2);
		box.center = new Vector3((c0.x + c2.x) * 0.5f, (c0.y + c2.y) * 0.5f, 0f);
		box.size = new Vector3(c2.x - c0.x, c2.y - c0.y, 0f);
	}

	/// <summary>Follows the anchors every frame, as NGUI's default anchor update does.</summary>
	protected virtual void Update()
	{
		UpdateAnchors();
	}

	internal void UpdateAnchors()
	{
		if (!isAnchored) return;
		Transform t = transform;
		Transform space = t.parent;
		Vector3 pos = t.localPosition;
		Vector3 c0 = LocalCorner(0);
		Vector3 c2 = LocalCorner(2);
		float lt = pos.x + c0.x, bt = pos.y + c0.y, rt = pos.x + c2.x, tt = pos.y + c2.y;
		float l, b, r, tp;
		if (leftAnchor.target) { GetSides(leftAnchor.target, space, out l, out b, out r, out tp); lt = NGUIMath.LerpUnclamped(l, r, leftAnchor.relative) + leftAnchor.absolute; }
		if (rightAnchor.target) { GetSides(rightAnchor.target, space, out l, out b, out r, out tp); rt = NGUIMath.LerpUnclamped(l, r, rightAnchor.relative) + rightAnchor.absolute; }
		if (bottomAnchor.target) { GetSides(bottomAnchor.target, space, out l, out b, out r, out tp); bt = NGUIMath.LerpUnclamped(b, tp, bottomAnchor.relative) + bottomAnchor.absolute; }
		if (topAnchor.target) { GetSides(topAnchor.target, space, out l, out b, out r, out tp); tt = NGUIMath.LerpUnclamped(b, tp, topAnchor.relative) + topAnchor.absolute; }
		Vector2 po = pivotOffset;
		int w = Mathf.RoundToInt(rt - lt);
		int h = Mathf.RoundToInt(tt - bt);
		Vector3 np = new Vector3(NGUIMath.LerpUnclamped(lt, rt, po.x), NGUIMath.LerpUnclamped(bt, tt, po.y), pos.z);
		if (np.x != pos.x || np.y != pos.y) t.localPosition = np;
		width = w;
		height = h;
	}
}

/// <summary>Base of sprites and textures.</summary>
public class UIBasicSprite : UIWidget
{
}

/// <summary>A sprite of an atlas, by name.</summary>
public class UISprite : UIBasicSprite
{
	string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

/// <summary>A widget that shows a texture.</summary>
public class UITexture : UIBasicSprite
{
	Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	/// <summary>Takes the texture's own size.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mTexture != null && mTexture.width > 0 && mTexture.height > 0)
		{
			width = mTexture.width;
			height = mTexture.height;
		}
	}
}
