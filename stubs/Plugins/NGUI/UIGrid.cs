// Stand-in for NGUI's layout: UIWidgetContainer, UIGrid, UITable (children laid out on Reposition / repositionNow), UIAnchor.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of NGUI's containers.</summary>
public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>Lays its children out in fixed-size cells.</summary>
public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	protected bool mReposition = false;

	/// <summary>Set to true to have the grid laid out again in the next Update.</summary>
	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	/// <summary>The children the grid lays out, in order.</summary>
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort(SortByName);
		else if (sorting == Sorting.Horizontal) list.Sort(SortHorizontal);
		else if (sorting == Sorting.Vertical) list.Sort(SortVertical);
		return list;
	}

	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		Reposition();
		enabled = false;
	}

	/// <summary>Lays the children out now.</summary>
	public virtual void Reposition()
	{
		// Unlike NGUI's UIGrid, this layout always moves the children at once, with no smooth
		// animation, no keepWithinPanel constraint and no onReposition callback afterwards.
		mReposition = false;
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			Vector3 pos = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			t.localPosition = pos;
			maxX = System.Math.Max(maxX, x);
			maxY = System.Math.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal)
			{
				fx = NGUIMath.Lerp(0f, maxX * cellWidth, po.x);
				fy = NGUIMath.Lerp(-maxY * cellHeight, 0f, po.y);
			}
			else
			{
				fx = NGUIMath.Lerp(0f, maxY * cellWidth, po.x);
				fy = NGUIMath.Lerp(-maxX * cellHeight, 0f, po.y);
			}
			for (int i = 0; i < list.Count; ++i)
			{
				Transform t = list[i];
				Vector3 p = t.localPosition;
				t.localPosition = new Vector3(p.x - fx, p.y - fy, p.z);
			}
		}
	}
}

/// <summary>Lays its children out in rows and columns sized by their widgets.</summary>
public class UITable : UIWidgetContainer
{
	public enum Direction
	{
		Down,
		Up,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;

	protected bool mReposition = false;

	/// <summary>Set to true to have the table laid out again in the next Update.</summary>
	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort(UIGrid.SortByName);
		else if (sorting == Sorting.Horizontal) list.Sort(UIGrid.SortHorizontal);
		else if (sorting == Sorting.Vertical) list.Sort(UIGrid.SortVertical);
		return list;
	}

	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>Lays the children out now, each cell as large as its widgets.</summary>
	public virtual void Reposition()
	{
		// As in the grid here, NGUI's UITable steps after the layout, its keepWithinPanel
		// constraint and onReposition callback, are not done by this stub.
		mReposition = false;
		List<Transform> children = GetChildList();
		if (children.Count == 0) return;
		float xOffset = 0f, yOffset = 0f;
		int cols = columns > 0 ? children.Count / columns + 1 : 1;
		int rows = columns > 0 ? columns : children.Count;
		NGUIRect[,] bounds = new NGUIRect[cols, rows];
		NGUIRect[] boundsRows = new NGUIRect[rows];
		NGUIRect[] boundsCols = new NGUIRect[cols];
		for (int i = 0; i < rows; ++i) boundsRows[i].Encapsulate(Vector3.zero);
		for (int i = 0; i < cols; ++i) boundsCols[i].Encapsulate(Vector3.zero);
		int x = 0, y = 0;
		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			NGUIRect b = NGUIMath.CalculateRelativeWidgetBounds(t, t, !hideInactive);
			if (!b.valid) b.Encapsulate(Vector3.zero);
			Vector3 s = t.localScale;
			b.min = new Vector3(b.min.x * s.x, b.min.y * s.y, b.min.z * s.z);
			b.max = new Vector3(b.max.x * s.x, b.max.y * s.y, b.max.z * s.z);
			bounds[y, x] = b;
			boundsRows[x].Encapsulate(b);
			boundsCols[y].Encapsulate(b);
			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;
			}
		}
		x = 0;
		y = 0;
		Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);
		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			NGUIRect b = bounds[y, x];
			NGUIRect br = boundsRows[x];
			NGUIRect bc = boundsCols[y];
			Vector3 pos = t.localPosition;
			pos.x = xOffset + b.extents.x - b.center.x;
			pos.x -= NGUIMath.Lerp(0f, b.max.x - b.min.x - br.max.x + br.min.x, po.x) - padding.x;
			if (direction == Direction.Down)
			{
				pos.y = -yOffset - b.extents.y - b.center.y;
				pos.y += NGUIMath.Lerp(b.max.y - b.min.y - bc.max.y + bc.min.y, 0f, po.y) - padding.y;
			}
			else
			{
				pos.y = yOffset + b.extents.y - b.center.y;
				pos.y -= NGUIMath.Lerp(0f, b.max.y - b.min.y - bc.max.y + bc.min.y, po.y) - padding.y;
			}
			xOffset += br.size.x + padding.x * 2f;
			t.localPosition = pos;
			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;
				xOffset = 0f;
				yOffset += bc.size.y + padding.y * 2f;
			}
		}
	}
}

/// <summary>Keeps its object at a side of a container's widget, plus a pixel offset.</summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public GameObject container = null;
	public Side side = Side.Center;
	public Vector2 pixelOffset = Vector2.zero;

	protected virtual void Update()
	{
		// Without a container this stub leaves the object where it is, while NGUI's UIAnchor
		// anchors to the camera's screen edges; its relativeOffset, uiCamera and runOnlyOnce
		// settings are not here either.
		if (container == null || transform.parent == null) return;
		for (Transform c = container.transform; c != null; c = c.parent)
			if (c == transform) return;
		Transform space = transform.parent;
		float l, b, r, t;
		UIRect.GetSides(container.transform, space, out l, out b, out r, out t);
		float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? l
			: (side == Side.BottomRight || side == Side.Right || side == Side.TopRight ? r : (l + r) * 0.5f);
		float y = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? b
			: (side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? t : (b + t) * 0.5f);
		Vector3 pos = transform.localPosition;
		Vector3 np = new Vector3(x + pixelOffset.x, y + pixelOffset.y, pos.z);
		if (np.x != pos.x || np.y != pos.y) transform.localPosition = np;
	}
}
