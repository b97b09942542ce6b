/*
 * Lays out a panel's child items in a row or column and recycles them as the parent NGUI scroll
 * view moves, so a few widgets can show a long or unbounded list. Start collects and sorts the
 * children, places them end to end by each LoopWidget's WidgetSize, then hooks OnMove to the
 * panel's onClipMove so WrapContentNew runs on every scroll step. Each step compares the panel's
 * position with the one cached on the previous step to find the direction. It then finds the two
 * end children, and when the leading end has come inside the clip area it moves the opposite end
 * child across and gives it the next or previous realIndex. onInitializeItem is the hook through
 * which callers fill each item, and minIndex and maxIndex bound realIndex unless they are equal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attaching this script to a scroll view's panel will allow it to wrap its children in a seemingly infinite vertical scroll view.
/// In order for this to work all children elements must be of the same scale and size.
/// </summary>
[AddComponentMenu("MyWidget/Interaction/Loop Wrap Content")]
public class LoopUIWrapContent : MonoBehaviour
{
	/// <summary>
	/// Receives the item's GameObject, its slot in mChildren at the time of the call, and the data
	/// index stored in its LoopWidget.realIndex.
	/// </summary>
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
	public int itemSize = 100;
    /// <summary>
    /// Inclusive range for realIndex when wrapping; when minIndex equals maxIndex no range is
    /// applied and items wrap without end.
    /// </summary>
    public int minIndex;
    public int maxIndex;
    /// <summary>
    /// When set, children inactive in the hierarchy are left out each time the child list is
    /// rebuilt.
    /// </summary>
    public bool hideInactive;
    public OnInitializeItem onInitializeItem;       //刷行回调

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal;
	/// <summary>
	/// Stays true through the first WrapContent call from Start, so that call fills every item even
	/// though the panel has not moved.
	/// </summary>
	protected bool mFirstTime = true;
    /// <summary>
    /// After sorting, ordered along the scroll axis: left to right when horizontal, top to bottom
    /// when vertical.
    /// </summary>
    protected List<Transform> mChildren = new List<Transform>();
    //存储刷行前的位置
    private Vector3 cachePanelPosition = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Panel clip edges on the scroll axis in world space: x holds the low edge, y the high edge.
    /// </summary>
    private Vector2 panelBoundaryValue;
    /// <summary>
    /// Ends found by the latest WrapContentNew call.
    /// </summary>
    private Transform tempMinChild;
    private Transform tempMaxChild;

	/// <summary>
	/// Sorting must come first so positions and mChildren are set before WrapContent looks for the
	/// end items; the callback is registered only when a scroll view was found.
	/// </summary>
	protected virtual void Start ()
	{
		SortBasedOnScrollMovement();
		WrapContent();
        if (mScroll != null)
            mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
        // Cleared only after the first wrap pass, which relies on it being true.
        mFirstTime = false;
    }
	/// <summary>
	/// Callback triggered by the UIPanel when its clipping region moves (for example when it is scrolled).
	/// </summary>
    protected virtual void OnMove(UIPanel panel)
    {
        // Runs one wrap step per clip move, so at most one item is recycled per move event.
        WrapContent();
    }
    /// <summary>
    /// Sort the list of children so that they are in order.
    /// </summary>
    [ContextMenu("Sort Based on Scroll Movement")]
    public virtual void SortBasedOnScrollMovement()
    {
        // Stops without touching children when no scroll view is found on the panel or its
        // movement is neither horizontal nor vertical.
        if (!CacheScrollView()) return;

        // Cache all children and place them in order
        mChildren.Clear();

        for (int i = 0; i < mTrans.childCount; ++i)
        {
            Transform t = mTrans.GetChild(i);
            if (hideInactive && !t.gameObject.activeInHierarchy)
                continue;
            mChildren.Add(t);
        }

        // Sorts with UIGrid's position comparers; ResetChildPositions then discards those
        // positions and lays the items out again in this order.
        if (mHorizontal)
        {
            mChildren.Sort(UIGrid.SortHorizontal);
        }
        else
        {
            mChildren.Sort(UIGrid.SortVertical);
        }
        ResetChildPositions();
    }

    [ContextMenu("Sort Alphabetically")]
    public virtual void SortAlphabetically()
    {
        if (!CacheScrollView()) return;

        // Cache all children and place them in order
        mChildren.Clear();
        for (int i = 0; i < mTrans.childCount; ++i)
        {
            Transform t = mTrans.GetChild(i);
            if (hideInactive && !t.gameObject.activeInHierarchy)
                continue;
            mChildren.Add(t);
        }
        // Child names must parse as integers, since int.Parse throws otherwise.
        SortChildByName();
        ResetChildPositions();
    }

    /// <summary>
    /// Rebuilds mChildren in transform order only; it neither sorts nor repositions, so later wraps
    /// rely on the items' current positions.
    /// </summary>
    public void RefreshChildren()
    {
        mChildren.Clear();
        if (mTrans == null)
            mTrans = transform;

        for (int i = 0; i < mTrans.childCount; ++i)
        {
            Transform t = mTrans.GetChild(i);
            if (hideInactive && !t.gameObject.activeInHierarchy)
                continue;
            mChildren.Add(t);
        }
    }

    /// <summary>
    /// Cache the scroll view and return 'false' if the scroll view is not found.
    /// </summary>
    protected bool CacheScrollView()
    {
        mTrans = transform;
        // Expects a UIPanel on this object or a parent; the result is used without a null check.
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        // Resetting the cached position here means the next GetLoadDataState call sees no
        // movement.
        cachePanelPosition = mPanel.transform.localPosition;
        mScroll = mPanel.GetComponent<UIScrollView>();
        if (mScroll == null) return false;
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        else
        {
            // Panel bounds are still refreshed for other movement types, but the caller is told to
            // stop; mHorizontal keeps its earlier value in that case.
            SetPanelBoundaryValue();
            return false;
        }
        SetPanelBoundaryValue();
        return true;
    }

    /// <summary>
    /// Immediately reposition all children.
    /// </summary>
    protected virtual void ResetChildPositions()
    {
        // Lays items end to end from the origin, with centre-to-centre gaps of half of each
        // neighbour's WidgetSize, so every child needs a LoopWidget. Example, vertical, sizes 100
        // then 60: the first centre goes to y = -50, the second to -50 - (50 + 30) = -130.
        float offset = 0;
        Transform temp = null;
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];
            // Each item is filled with its list index as wrapIndex before it is moved.
            UpdateItem(t, i);
            if (temp == null)
            {
                offset = t.GetComponent<LoopWidget>().WidgetSize * 0.5f;
                t.localPosition = mHorizontal ? new Vector3(offset, 0f, 0f) : new Vector3(0f, -offset, 0f);
            }
            else
            {
                offset = temp.GetComponent<LoopWidget>().WidgetSize * 0.5f + t.GetComponent<LoopWidget>().WidgetSize * 0.5f;
                t.localPosition = mHorizontal ? new Vector3(temp.localPosition.x + offset, 0f, 0f) : new Vector3(0f, temp.localPosition.y - offset, 0f);
            }
            temp = mChildren[i];
        }
        // Reorders mChildren by the positions just set so list order matches screen order.
        SortChild();
    }

	/// <summary>
	/// Wrap all content, repositioning all children as needed.
	/// </summary>
    public virtual void WrapContent()
    {
        WrapContentNew();
    }
    /// <summary>
    /// 限制墙铺内容
    /// </summary>
    public virtual void WrapContentNew()
    {
        // Bounds are refreshed each call because the panel's world corners change as it scrolls.
        SetPanelBoundaryValue();
        WrapTopData tempData = SetWrapTopData();
        // Stops when fewer than two distinct active children exist, since there is nothing to move
        // across.
        if (tempData.minChild == null || tempData.maxChild == null || tempData.minChild == tempData.maxChild)            //size不够
            return;
        // 1 or 2 picks which end to feed; 0 means the panel did not move since the last call.
        int dataState = GetLoadDataState();
        bool restrictWithinPanelState = true;
        if (mChildren.Count > 1)
        {
            if (mHorizontal)
            {
                if (dataState == 1)
                {
                    // After the panel moves right, checks whether the leftmost item's right edge
                    // is still right of the panel's left edge, meaning the left end is in view and
                    // needs an item before it.
                    Vector2 minValue = GetChildBoundaryValue(tempData.minChild.GetComponent<UIWidget>());
                    if (minValue.y > panelBoundaryValue.x)
                    {
                        // The moved item takes the data index just before the leftmost one.
                        int wrap = (int)tempData.minChild.GetComponent<LoopWidget>().realIndex - 1;
                        // An index out of range leaves the items alone and turns
                        // restrictWithinPanel on, so the scroll view springs back at the end of
                        // the data.
                        if (minIndex == maxIndex || (minIndex <= wrap && wrap <= maxIndex))
                        {
                            tempData.maxChild.GetComponent<LoopWidget>().realIndex = wrap;
                            UpdateItem(tempData.maxChild, mChildren.IndexOf(tempData.maxChild));
                            // Places the rightmost item half of each item's WidgetSize to the left
                            // of the leftmost item. Example: leftmost at x = 50 with size 100,
                            // moved item size 60, giving x = 50 - (50 + 30) = -30.
                            tempData.maxChild.localPosition = new Vector3(tempData.minChild.localPosition.x - ((tempData.minChild.GetComponent<LoopWidget>().WidgetSize * 0.5f) + tempData.maxChild.GetComponent<LoopWidget>().WidgetSize * 0.5f), tempData.maxChild.localPosition.y, tempData.maxChild.localPosition.z);
                        }
                        else
                        {
                            restrictWithinPanelState = false;
                        }
                    }
                }
                else if (dataState == 2)
                {
                    //最右端
                    Vector2 maxValue = GetChildBoundaryValue(tempData.maxChild.GetComponent<UIWidget>());
                    // Mirror case: the rightmost item's left edge is left of the panel's right
                    // edge, so the right end is in view and the leftmost item moves past it with
                    // the next data index.
                    if (maxValue.x < panelBoundaryValue.y)
                    {
                        int wrap = (int)tempData.maxChild.GetComponent<LoopWidget>().realIndex + 1;
                        if (minIndex == maxIndex || (minIndex <= wrap && wrap <= maxIndex))
                        {
                            tempData.minChild.GetComponent<LoopWidget>().realIndex = wrap;
                            UpdateItem(tempData.minChild, mChildren.IndexOf(tempData.minChild));
                            tempData.minChild.localPosition = new Vector3(tempData.maxChild.localPosition.x + ((tempData.minChild.GetComponent<LoopWidget>().WidgetSize * 0.5f) + tempData.maxChild.GetComponent<LoopWidget>().WidgetSize * 0.5f), tempData.minChild.localPosition.y, tempData.minChild.localPosition.z);
                        }
                        else
                        {
                            restrictWithinPanelState = false;
                        }
                    }
                }
                else if (mFirstTime)
                {
                    // With no movement on the first pass, every item is filled with its current
                    // list index and realIndex.
                    for (int i = 0, imax = mChildren.Count; i < imax; ++i)
                    {
                        Transform t = mChildren[i];
                        UpdateItem(t, i);
                    }
                }
            }
            else
            {
                //往上
                if (dataState == 1)
                {
                    // In a vertical list maxChild is the top item; its bottom edge below the
                    // panel's top edge means the top end is in view, so the bottom item moves
                    // above it with the previous data index.
                    Vector2 maxValue = GetChildBoundaryValue(tempData.maxChild.GetComponent<UIWidget>());
                    if (maxValue.x < panelBoundaryValue.y)
                    {
                        int wrap = (int)tempData.maxChild.GetComponent<LoopWidget>().realIndex - 1;
                        if (minIndex == maxIndex || (minIndex <= wrap && wrap <= maxIndex))
                        {
                            tempData.minChild.GetComponent<LoopWidget>().realIndex = wrap;
                            UpdateItem(tempData.minChild, mChildren.IndexOf(tempData.minChild));
                            // New y is the top item's y plus half of both sizes, the vertical
                            // mirror of the horizontal placement.
                            tempData.minChild.localPosition = new Vector3(tempData.minChild.localPosition.x, tempData.maxChild.localPosition.y + ((tempData.maxChild.GetComponent<LoopWidget>().WidgetSize * 0.5f) + tempData.minChild.GetComponent<LoopWidget>().WidgetSize * 0.5f), tempData.minChild.localPosition.z);
                        }
                        else
                        {
                            restrictWithinPanelState = false;
                        }
                    }
                }
                else if (dataState == 2)
                {
                    //最下边
                    Vector2 minValue = GetChildBoundaryValue(tempData.minChild.GetComponent<UIWidget>());
                    // minChild is the bottom item; when its top edge is above the panel's bottom
                    // edge the bottom end is in view, so the top item moves below it with the next
                    // data index.
                    if (minValue.y > panelBoundaryValue.x)
                    {
                        int wrap = (int)tempData.minChild.GetComponent<LoopWidget>().realIndex + 1;
                        if (minIndex == maxIndex || (minIndex <= wrap && wrap <= maxIndex))
                        {
                            tempData.maxChild.GetComponent<LoopWidget>().realIndex = wrap;
                            UpdateItem(tempData.maxChild, mChildren.IndexOf(tempData.maxChild));
                            // New y is the bottom item's y minus half of both sizes.
                            tempData.maxChild.localPosition = new Vector3(tempData.maxChild.localPosition.x, tempData.minChild.localPosition.y - ((tempData.minChild.GetComponent<LoopWidget>().WidgetSize * 0.5f) + tempData.maxChild.GetComponent<LoopWidget>().WidgetSize * 0.5f), tempData.maxChild.localPosition.z);
                        }
                        else
                        {
                            restrictWithinPanelState = false;
                        }
                    }
                }
                else if (mFirstTime)
                {
                    for (int i = 0, imax = mChildren.Count; i < imax; ++i)
                    {
                        Transform t = mChildren[i];
                        UpdateItem(t, i);
                    }
                }
            }
        }
        tempMinChild = tempData.minChild;
        tempMaxChild = tempData.maxChild;
        // Restriction is turned on only when a wrap was refused by the index range; otherwise it
        // stays off so the list can scroll freely.
        mScroll.restrictWithinPanel = !restrictWithinPanelState;
        // Bounds must be recomputed because an item may just have moved.
        mScroll.InvalidateBounds();
    }


    #region GUI Hooks
    void OnValidate()
    {
        // Keeps maxIndex at least minIndex when edited in the Inspector.
        if (maxIndex < minIndex)
        {
            maxIndex = minIndex;
        }

        if (minIndex > maxIndex)
        {
            maxIndex = minIndex;
        }
    }
    #endregion

    /// <summary>
    /// 获取panel的边界值
    /// </summary>
    private void SetPanelBoundaryValue()
    {
        // NGUI orders worldCorners bottom-left, top-left, top-right, bottom-right, so indexes 0
        // and 2 give the low and high edges on either axis.
        Vector3[] panelWorldCorners = mPanel.worldCorners;
        if (mHorizontal)
        {
            panelBoundaryValue.x = panelWorldCorners[0].x;
            panelBoundaryValue.y = panelWorldCorners[2].x;
        }
        else
        {
            panelBoundaryValue.x = panelWorldCorners[0].y;
            panelBoundaryValue.y = panelWorldCorners[2].y;
        }
    }
    /// <summary>
    /// 获取孩子的边界值
    /// </summary>
    private Vector2 GetChildBoundaryValue(UIRect r)
    {
        Vector2 value = new Vector2();
        Vector3[] allWordsValue = r.worldCorners;
        // Same corner indexes as SetPanelBoundaryValue: x is the child's low edge on the scroll
        // axis, y its high edge.
        value = new Vector2(mHorizontal ? allWordsValue[0].x : allWordsValue[0].y, mHorizontal ? allWordsValue[2].x : allWordsValue[2].y);
        return value;
    }
    /// <summary>
    /// 排序child
    /// </summary>
    private void SortChild()
    {
        Transform tempTransform = null;
        // Bubble sort that stops early once a pass makes no swap.
        for (int i = 0, length = mChildren.Count; i < length; ++i)
        {
            bool state = true;
            for (int j = 0; j < length - i - 1; j++)
            {
                if (mHorizontal)
                {
                    if (mChildren[j].transform.localPosition.x > mChildren[j + 1].transform.localPosition.x)
                    {
                        tempTransform = mChildren[j];
                        mChildren[j] = mChildren[j + 1];
                        mChildren[j + 1] = tempTransform;
                        state = false;
                    }
                }
                else
                {
                    // Vertical order is by descending y, so the top item comes first.
                    if (mChildren[j].transform.localPosition.y < mChildren[j + 1].transform.localPosition.y)
                    {
                        tempTransform = mChildren[j];
                        mChildren[j] = mChildren[j + 1];
                        mChildren[j + 1] = tempTransform;
                        state = false;
                    }
                }
            }
            if (state)
                break;
        }
    }
    /// <summary>
    /// 得到下一个TopData
    /// </summary>
    private WrapTopData SetWrapTopData()
    {
        // Scans active children once for the lowest and highest positions on the scroll axis; in a
        // vertical list minChild is the bottom item and maxChild the top.
        WrapTopData tempData = new WrapTopData();
        for (int i = 0, iamax = mChildren.Count; i < iamax; ++i)
        {
            if (mChildren[i] == null || mChildren[i].gameObject == null)
                continue;
            // Items switched off with SetActive are skipped even when hideInactive is false.
            if (!mChildren[i].gameObject.activeSelf)
                continue;
            if (tempData.minChild == null)
                tempData.minChild = mChildren[i];
            else if (mHorizontal)
            {
                if (tempData.minChild.localPosition.x > mChildren[i].localPosition.x)
                {
                    tempData.minChild = mChildren[i];
                }
            }
            else
            {
                if (tempData.minChild.localPosition.y > mChildren[i].localPosition.y)
                {
                    tempData.minChild = mChildren[i];
                }
            }
            if (tempData.maxChild == null)
                tempData.maxChild = mChildren[i];
            else if (mHorizontal)
            {
                if (tempData.maxChild.localPosition.x < mChildren[i].localPosition.x)
                {
                    tempData.maxChild = mChildren[i];
                }
            }
            else
            {
                if (tempData.maxChild.localPosition.y < mChildren[i].localPosition.y)
                {
                    tempData.maxChild = mChildren[i];
                }
            }

        }
        return tempData;
    }
    /// <summary>
    /// 安装名字排序
    /// </summary>
    private void SortChildByName()
    {
        // Same early-exit bubble sort as SortChild, comparing names as integers, so "10" comes
        // after "9".
        Transform tempTransform = null;
        for (int i = 0, length = mChildren.Count; i < length; ++i)
        {
            bool state = true;
            for (int j = 0; j < length - i - 1; j++)
            {
                int left = int.Parse(mChildren[j].gameObject.name);
                int right = int.Parse(mChildren[j + 1].gameObject.name);
                if (left > right)
                {
                    tempTransform = mChildren[j];
                    mChildren[j] = mChildren[j + 1];
                    mChildren[j + 1] = tempTransform;
                    state = false;
                }
            }
            if (state)
                break;
        }
    }
    /// <summary>
    ///获得滚动样式
    /// </summary>
    private int GetLoadDataState()
    {
        // Horizontal: x rising gives 1, falling gives 2. Vertical: y rising gives 2, falling gives
        // 1. In both cases 1 makes WrapContentNew add the previous data index at one end and 2 the
        // next index at the other.
        int state = 0;
        if (mHorizontal)
        {
            if (mPanel.transform.localPosition.x > cachePanelPosition.x)      //最右端
            {
                state = 1;
            }
            else if (mPanel.transform.localPosition.x < cachePanelPosition.x)
            {
                state = 2;
            }
        }
        else
        {
            if (mPanel.transform.localPosition.y > cachePanelPosition.y)       //上
            {
                state = 2;
            }
            else if (mPanel.transform.localPosition.y < cachePanelPosition.y)  //下
            {
                state = 1;
            }
        }
        // Stored on every call so the next call compares against this position.
        cachePanelPosition = mPanel.transform.localPosition;
        return state;
    }
	/// <summary>
	/// Want to update the content of items as they are scrolled? Override this function.
	/// </summary>
    protected virtual void UpdateItem(Transform item, int index)
    {
        // Without a callback, items are still moved but their content is not changed.
        if (onInitializeItem == null)
            return;
        // Requires a LoopWidget on the item.
        onInitializeItem(item.gameObject, index, item.GetComponent<LoopWidget>().realIndex);
    }

    /// <summary>
    /// Returns DateTime1 minus DateTime2 in milliseconds, negative when DateTime1 is earlier.
    /// </summary>
    private double DateDiff(DateTime DateTime1, DateTime DateTime2)
    {
        double dateDiff = 0;
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        dateDiff = ts1.Subtract(ts2).TotalMilliseconds;
        return dateDiff;
    }
}
/// <summary>
/// Holds the two end items found by SetWrapTopData; both stay null when no active child exists.
/// </summary>
public class WrapTopData
{
    public Transform maxChild;
    public Transform minChild;
    public WrapTopData()
    {
    }
}
