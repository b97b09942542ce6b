// Stand-in for NGUI's UIWrapContent and UICenterOnChild: recycle the items of a scroll view / center it on a child, calling back the scripts.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Wraps a scroll view's children so that a few items show an endless list (onInitializeItem fills each one).</summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal = false;
	protected bool mFirstTime = true;
	protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mScroll != null) mScroll.panel.onClipMove = OnMove;
		mFirstTime = false;
	}

	protected virtual void OnMove(UIPanel panel)
	{
		WrapContent();
	}

	/// <summary>Children in the order of their position along the scroll direction, laid out again.</summary>
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal);
		else mChildren.Sort(UIGrid.SortVertical);
		ResetChildPositions();
	}

	/// <summary>Children in the order of their names, laid out again.</summary>
	public void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		mChildren.Sort(UIGrid.SortByName);
		ResetChildPositions();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i)
		{
			Transform t = mTrans.GetChild(i);
			if (t != null) mChildren.Add(t);
		}
	}

	protected bool CacheScrollView()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (mPanel == null) return false;
		mScroll = NGUITools.Probe<UIScrollView>(mPanel.gameObject);
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false;
		else return false;
		return true;
	}

	protected virtual void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	/// <summary>Moves the items that left the visible area to the other end and has them filled again.</summary>
	public virtual void WrapContent()
	{
		if (mPanel == null || mScroll == null || mTrans == null) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; ++i) corners[i] = NGUIMath.WorldToLocal(mTrans, corners[i]);
		Vector3 center = new Vector3((corners[0].x + corners[2].x) * 0.5f, (corners[0].y + corners[2].y) * 0.5f, 0f);
		bool allWithinRange = true;
		float ext2 = extents * 2f;

		// along the scroll axis: x when horizontal, y when vertical
		System.Func<Vector3, float> axis = v => mHorizontal ? v.x : v.y;
		float min = axis(corners[0]) - itemSize;
		float max = axis(corners[2]) + itemSize;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			if (t == null) continue;
			float distance = axis(t.localPosition) - axis(center);
			if (distance < -extents || distance > extents)
			{
				Vector3 pos = t.localPosition;
				float shift = distance < -extents ? ext2 : -ext2;
				if (mHorizontal) pos.x += shift; else pos.y += shift;
				distance = axis(pos) - axis(center);
				int realIndex = RealIndex(pos);
				if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
				{
					t.localPosition = pos;
					UpdateItem(t, i);
				}
				else allWithinRange = false;
			}
			else if (mFirstTime) UpdateItem(t, i);

			if (cullContent)
			{
				distance += axis(new Vector3(mPanel.clipOffset.x, mPanel.clipOffset.y, 0f)) - axis(mTrans.localPosition);
				bool show = distance > min && distance < max;
				if (t.gameObject.activeSelf != show) t.gameObject.SetActive(show);
			}
		}
		mScroll.restrictWithinPanel = !allWithinRange;
		mScroll.InvalidateBounds();
	}

	/// <summary>The place in the list of an item at that position (negative downwards, as in NGUI).</summary>
	protected virtual int RealIndex(Vector3 localPosition)
	{
		return (mScroll != null && mScroll.movement == UIScrollView.Movement.Vertical)
			? Mathf.RoundToInt(localPosition.y / itemSize)
			: Mathf.RoundToInt(localPosition.x / itemSize);
	}

	/// <summary>Has the item filled: realIndex is its place in the list.</summary>
	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		onInitializeItem(item.gameObject, index, RealIndex(item.localPosition));
	}
}

/// <summary>Centers its scroll view on one of its children (springing) and reports which one.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected virtual void Start()
	{
		Recenter();
	}

	protected virtual void OnEnable()
	{
		if (mScrollView != null)
		{
			mScrollView.centerOnChild = this;
			Recenter();
		}
	}

	bool FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView == null) return false;
			mScrollView.centerOnChild = this;
		}
		return mScrollView.panel != null;
	}

	/// <summary>Centers on the active child nearest to the panel's centre.</summary>
	public void Recenter()
	{
		if (!FindScrollView() || transform.childCount == 0) return;
		Vector3[] corners = mScrollView.panel.worldCorners;
		Vector3 panelCenter = new Vector3((corners[2].x + corners[0].x) * 0.5f, (corners[2].y + corners[0].y) * 0.5f, (corners[2].z + corners[0].z) * 0.5f);
		float min = float.MaxValue;
		Transform closest = null;
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 d = NGUIMath.LocalToWorld(t, Vector3.zero) - panelCenter;
			float sqr = d.x * d.x + d.y * d.y + d.z * d.z;
			if (sqr < min)
			{
				min = sqr;
				closest = t;
			}
		}
		CenterOn(closest, panelCenter);
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.transform;
			mCenteredObject = target.gameObject;
			Vector3 cp = NGUIMath.WorldToLocal(panelTrans, NGUIMath.LocalToWorld(target, Vector3.zero));
			Vector3 cc = NGUIMath.WorldToLocal(panelTrans, panelCenter);
			Vector3 localOffset = cp - cc;
			if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!mScrollView.canMoveVertically) localOffset.y = 0f;
			localOffset.z = 0f;
			SpringPanel.Begin(mScrollView.panel.gameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;
		if (onCenter != null) onCenter(mCenteredObject);
	}

	/// <summary>Centers the view on that child.</summary>
	public void CenterOn(Transform target)
	{
		if (!FindScrollView()) return;
		Vector3[] corners = mScrollView.panel.worldCorners;
		Vector3 panelCenter = new Vector3((corners[2].x + corners[0].x) * 0.5f, (corners[2].y + corners[0].y) * 0.5f, (corners[2].z + corners[0].z) * 0.5f);
		CenterOn(target, panelCenter);
	}
}
