// Stand-in for NGUI's UIPanel: alpha, depth and the clipping region (base region + offset) that scroll views move.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	/// <summary>Called when the clipping offset changes (the panel is scrolled).</summary>
	public OnClippingMoved onClipMove;

	float mAlpha = 1f;
	int mDepth = 0;
	Vector2 mClipOffset = Vector2.zero;
	Vector4 mClipRange = Vector4.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (System.Math.Abs(mClipOffset.x - value.x) > 0.001f || System.Math.Abs(mClipOffset.y - value.y) > 0.001f)
			{
				mClipOffset = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	/// <summary>Centre (x, y) and size (z, w) of the clipping area in the panel's space; unset, the screen.</summary>
	public Vector4 baseClipRegion
	{
		get
		{
			if (mClipRange.z <= 0f || mClipRange.w <= 0f)
				return new Vector4(mClipRange.x, mClipRange.y, Screen.width, Screen.height);
			return mClipRange;
		}
		set
		{
			mClipRange = value;
		}
	}

	/// <summary>The clipping area after the offset.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			Vector4 cr = baseClipRegion;
			return new Vector4(cr.x + mClipOffset.x, cr.y + mClipOffset.y, cr.z, cr.w);
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - cr.z * 0.5f;
			float y0 = cr.y - cr.w * 0.5f;
			float x1 = x0 + cr.z;
			float y1 = y0 + cr.w;
			Transform t = transform;
			return new Vector3[]
			{
				NGUIMath.LocalToWorld(t, new Vector3(x0, y0, 0f)),
				NGUIMath.LocalToWorld(t, new Vector3(x0, y1, 0f)),
				NGUIMath.LocalToWorld(t, new Vector3(x1, y1, 0f)),
				NGUIMath.LocalToWorld(t, new Vector3(x1, y0, 0f)),
			};
		}
	}

	/// <summary>Sets the clipping area: centre (x, y) and size, rounded to even pixels.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		int finalWidth = Mathf.FloorToInt(width + 0.5f);
		int finalHeight = Mathf.FloorToInt(height + 0.5f);
		finalWidth = (finalWidth >> 1) << 1;
		finalHeight = (finalHeight >> 1) << 1;
		if (finalWidth < 2) finalWidth = 2;
		if (finalHeight < 2) finalHeight = 2;
		baseClipRegion = new Vector4((float)System.Math.Floor(x + 0.5f), (float)System.Math.Floor(y + 0.5f), finalWidth, finalHeight);
	}

	/// <summary>How far the content (min/max in the panel's space) must move to stay in the clipping area.</summary>
	internal Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float offsetX = cr.z * 0.5f;
		float offsetY = cr.w * 0.5f;
		Vector2 minArea = new Vector2(cr.x - offsetX, cr.y - offsetY);
		Vector2 maxArea = new Vector2(cr.x + offsetX, cr.y + offsetY);
		Vector2 o = NGUIMath.ConstrainRect(min, max, minArea, maxArea);
		return new Vector3(o.x, o.y, 0f);
	}
}
