// Stand-in for NGUI's NGUIMath: the geometry the widgets, grids and scroll views share (position and scale; UI rotation is not taken into account).
using System.Collections.Generic;
using UnityEngine;

internal struct NGUIRect
{
	public Vector3 min;
	public Vector3 max;
	public bool valid;

	public Vector3 center { get { return new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, (min.z + max.z) * 0.5f); } }
	public Vector3 size { get { return new Vector3(max.x - min.x, max.y - min.y, max.z - min.z); } }
	public Vector3 extents { get { return new Vector3((max.x - min.x) * 0.5f, (max.y - min.y) * 0.5f, (max.z - min.z) * 0.5f); } }

	public void Encapsulate(Vector3 p)
	{
		if (!valid)
		{
			min = p;
			max = p;
			valid = true;
			return;
		}
		min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
		max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
	}

	public void Encapsulate(NGUIRect r)
	{
		if (!r.valid) return;
		Encapsulate(r.min);
		Encapsulate(r.max);
	}
}

internal static class NGUIMath
{
	/// <summary>A point in t's local space to world space.</summary>
	public static Vector3 LocalToWorld(Transform t, Vector3 p)
	{
		for (; t != null; t = t.parent)
		{
			Vector3 s = t.localScale;
			Vector3 lp = t.localPosition;
			p = new Vector3(p.x * s.x + lp.x, p.y * s.y + lp.y, p.z * s.z + lp.z);
		}
		return p;
	}

	/// <summary>A world point to t's local space.</summary>
	public static Vector3 WorldToLocal(Transform t, Vector3 p)
	{
		List<Transform> chain = new List<Transform>();
		for (; t != null; t = t.parent) chain.Add(t);
		for (int i = chain.Count - 1; i >= 0; --i)
		{
			Vector3 s = chain[i].localScale;
			Vector3 lp = chain[i].localPosition;
			p = new Vector3(Div(p.x - lp.x, s.x), Div(p.y - lp.y, s.y), Div(p.z - lp.z, s.z));
		}
		return p;
	}

	static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

	public static float Lerp(float a, float b, float t)
	{
		if (t < 0f) t = 0f;
		else if (t > 1f) t = 1f;
		return a + (b - a) * t;
	}

	public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }

	/// <summary>(0,0) bottom-left ... (1,1) top-right.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>The area of the active widgets under content, in relativeTo's local space.</summary>
	public static NGUIRect CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive = false)
	{
		NGUIRect r = new NGUIRect();
		// With no content, no relativeTo or no widget found, this rect stays invalid with min and
		// max at zero, whereas NGUI returns a zero-sized Bounds at the origin; UITable's
		// Reposition here makes up for that by encapsulating the origin.
		if (content == null || relativeTo == null) return r;
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (w == null || (!considerInactive && (!w.enabled || !w.gameObject.activeInHierarchy))) continue;
			Vector3[] corners = w.worldCorners;
			for (int j = 0; j < 4; ++j) r.Encapsulate(WorldToLocal(relativeTo, corners[j]));
		}
		return r;
	}

	/// <summary>How far the content rectangle must move to stay inside the area.</summary>
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x;
		float contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x;
		float areaY = maxArea.y - minArea.y;
		if (contentX > areaX)
		{
			float diff = contentX - areaX;
			minArea.x -= diff;
			maxArea.x += diff;
		}
		if (contentY > areaY)
		{
			float diff = contentY - areaY;
			minArea.y -= diff;
			maxArea.y += diff;
		}
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	/// <summary>NGUI's frame-rate independent spring: strength * 0.001 of the way per millisecond.</summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = (int)System.Math.Round(deltaTime * 1000f);
		double keep = System.Math.Pow(1.0 - System.Math.Min(1.0, 0.001 * strength), ms);
		float f = (float)(1.0 - keep);
		return new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}
