/*
 * Drives pull-to-refresh and load-more for a MyUIScrollView. SetBaseInfo hooks the view's drag and
 * stop events. After each drag or stop, CheckNowState compares the panel's clip offset with max
 * and min to choose refreshUp, refreshDown or none. OverToCheck then either springs the view back
 * or fires NewsCallback or MoreOldsCallback, each behind a half-second lock. makeCheck brackets
 * these checks, and a five-second countdown in LateUpdate can fire the load-more callback by
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class RefreshTool : MonoBehaviour
{
	public delegate void CallBack();

	[HideInInspector]
	public MyUIScrollView TargetUIScrollView;

	public TweenRotation refreshButtonTween;

	public TweenRotation refreshUpTween;

	public TweenRotation refreshDownTween;

	public GameObject UpLabel;

	public GameObject DownLabel;

	public UILabel NoMoreLabel;

	public GameObject upLoading;

	public GameObject downLoading;

	public UILabel downLoadingLabel;

	public GameObject downLoadingRef;

	public CallBack NewsCallback;

	public CallBack MoreOldsCallback;

	public bool canMakeUpLoad = true;

	public bool canMakeDownLoad = true;

	public int min;

	public int max;

	/// <summary>
	/// When false and the view reports canBackNow, OverToCheck springs back instead of loading.
	/// </summary>
	public bool cloudMakeDownPush;

	private bool makeCheck;

	private UITexture texture;

	private float nowYValue;

	public RefreshState nowState;

	public bool IsMoreOldData;

	public bool noMore;

	[HideInInspector]
	public bool nowMove;

	private UIPanel mPanel;

	private bool makeTime;

	private float nowTime;

	private float closeMaxTime = 1f;

	private bool newRefreshLock;

	private bool oldRefreshLock;

	private bool canPreload = true;

	/// <summary>
	/// Added to min while preloading and the content overflows, so load-more triggers well before
	/// the true end.
	/// </summary>
	private int preloadValue = 1500;

	private bool makeAutoRefresh;

	/// <summary>
	/// Countdown in seconds. Above 3 the label shows a waiting text; from 3 down to 0 it shows the
	/// seconds left.
	/// </summary>
	private float autoRefreshTimeNow = 5f;

	private float tempAutoRefreshTimeNow;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Each enable starts with both refresh locks open.
	/// </summary>
	private void OnEnable()
	{
		newRefreshLock = false;
		oldRefreshLock = false;
		nowMove = false;
	}

	private void OnDisable()
	{
		nowMove = false;
	}

	private void FixedUpdate()
	{
		if (makeTime)
		{
			nowTime += Time.deltaTime;
			if (nowTime >= closeMaxTime)
			{
				CloseMore();
			}
		}
	}

	/// <summary>
	/// Both overloads wire the view's callbacks, move the loading indicators under the view and run
	/// an initial check. The second overload can also hide and disable either direction. A child
	/// named background must exist for texture.
	/// </summary>
	public void SetBaseInfo(MyUIScrollView temp)
	{
		TargetUIScrollView = temp;
		if (TargetUIScrollView != null)
		{
			TargetUIScrollView.SetTemp();
			TargetUIScrollView.onDragStarted = onDragStarted;
			TargetUIScrollView.onStoppedMoving = onStoppedMoving;
			TargetUIScrollView.onDragFinished = onDragFinished;
			if (upLoading.transform.parent != TargetUIScrollView.transform)
			{
				upLoading.transform.parent = TargetUIScrollView.transform;
			}
			if (downLoading.transform.parent != TargetUIScrollView.transform)
			{
				downLoading.transform.parent = TargetUIScrollView.transform;
			}
			mPanel = TargetUIScrollView.GetComponent<UIPanel>();
		}
		texture = base.gameObject.transform.FindChild("background").GetComponent<UITexture>();
		onDragFinished();
		onStoppedMoving();
	}

	public void SetBaseInfo(MyUIScrollView temp, bool closeUpLabel, bool closeDownLabel = false)
	{
		TargetUIScrollView = temp;
		if (TargetUIScrollView != null)
		{
			TargetUIScrollView.SetTemp();
			TargetUIScrollView.onDragStarted = onDragStarted;
			TargetUIScrollView.onStoppedMoving = onStoppedMoving;
			TargetUIScrollView.onDragFinished = onDragFinished;
			if (upLoading.transform.parent != TargetUIScrollView.transform)
			{
				upLoading.transform.parent = TargetUIScrollView.transform;
			}
			if (downLoading.transform.parent != TargetUIScrollView.transform)
			{
				downLoading.transform.parent = TargetUIScrollView.transform;
			}
			mPanel = TargetUIScrollView.GetComponent<UIPanel>();
		}
		if (closeUpLabel)
		{
			// Hides the label by making it fully transparent, and disables that direction.
			UpLabel.GetComponent<UILabel>().color = new Color(0f, 0f, 0f, 0f);
			canMakeUpLoad = false;
		}
		if (closeDownLabel)
		{
			DownLabel.GetComponent<UILabel>().color = new Color(0f, 0f, 0f, 0f);
			canMakeDownLoad = false;
		}
		texture = base.gameObject.transform.FindChild("background").GetComponent<UITexture>();
		onDragFinished();
		onStoppedMoving();
	}

	private void LateUpdate()
	{
		if (!makeAutoRefresh)
		{
			return;
		}
		autoRefreshTimeNow -= Time.deltaTime;
		if (autoRefreshTimeNow > 3f)
		{
			ToolScript.DisActiveObj(downLoadingRef);
			downLoadingLabel.text = "大佬们正在喝水，请稍等~";
		}
		else if (autoRefreshTimeNow >= 0f && autoRefreshTimeNow <= 3f)
		{
			ToolScript.DisActiveObj(downLoadingRef);
			// Example: 2.4 seconds left shows 3, and 0.2 shows 1.
			downLoadingLabel.text = ((int)autoRefreshTimeNow + 1) + "秒后自动刷新";
		}
		else
		{
			// Once the countdown drops below zero, auto refresh stops and the load-more callback
			// runs once.
			makeAutoRefresh = false;
			downLoadingLabel.text = string.Empty;
			ToolScript.DisActiveObj(downLoadingRef);
			if (MoreOldsCallback != null)
			{
				TryToOldCallback();
			}
		}
	}

	/// <summary>
	/// makeCheck blocks re-entry until MoveBack, StopRefresh or OverToCheck clears it. For new
	/// data, the tap is also ignored while the button tween is still playing.
	/// </summary>
	public void OnClickRefresh()
	{
		if (makeCheck)
		{
			return;
		}
		makeCheck = true;
		if (IsMoreOldData)
		{
			refreshButtonTween.ResetToBeginning();
			refreshButtonTween.PlayForward();
			TryToOldCallback();
		}
		else if (!refreshButtonTween.enabled)
		{
			refreshButtonTween.ResetToBeginning();
			refreshButtonTween.PlayForward();
			TryToNewCallback();
		}
	}

	/// <summary>
	/// Resets the visuals, state and makeCheck, then springs the view back. virtualPress also sends
	/// a release to the view.
	/// </summary>
	[ContextMenu("MoveBack")]
	public void MoveBack(bool virtualPress = false)
	{
		refreshButtonTween.ResetToBeginning();
		refreshButtonTween.enabled = false;
		refreshUpTween.enabled = false;
		refreshDownTween.enabled = false;
		ToolScript.DisActiveObj(DownLabel);
		ToolScript.DisActiveObj(UpLabel);
		ToolScript.DisActiveObj(new List<GameObject> { upLoading });
		nowState = RefreshState.none;
		if (TargetUIScrollView != null)
		{
			TargetUIScrollView.GoBack(true);
			if (virtualPress)
			{
				TargetUIScrollView.Press(false);
			}
		}
		makeCheck = false;
	}

	/// <summary>
	/// Same reset as MoveBack, but the view is not moved.
	/// </summary>
	public void StopRefresh()
	{
		refreshButtonTween.ResetToBeginning();
		refreshButtonTween.enabled = false;
		refreshUpTween.enabled = false;
		refreshDownTween.enabled = false;
		ToolScript.DisActiveObj(DownLabel);
		ToolScript.DisActiveObj(UpLabel);
		ToolScript.DisActiveObj(new List<GameObject> { upLoading });
		nowState = RefreshState.none;
		makeCheck = false;
	}

	/// <summary>
	/// Needs SetBaseInfo first, because mPanel is set there. upLoading sits half its own height
	/// above the clip top. downLoading sits min past the clip bottom, lowered by upLoading's
	/// height.
	/// </summary>
	public void SetLineValue(int minValue, int maxValue = 0)
	{
		min = minValue;
		max = maxValue;
		upLoading.transform.SetPositionY(mPanel.baseClipRegion.w * 0.5f + mPanel.baseClipRegion.y + upLoading.GetComponent<UIWidget>().height * 0.5f);
		downLoading.transform.SetPositionY((float)min - mPanel.baseClipRegion.w * 0.5f + mPanel.baseClipRegion.y - (float)upLoading.GetComponent<UIWidget>().height);
	}

	public void onDragStarted()
	{
		nowMove = true;
		makeTime = false;
		nowTime = 0f;
		CloseMore();
	}

	/// <summary>
	/// makeCheck is raised first because CheckNowState returns early without it. OverToCheck lowers
	/// it again.
	/// </summary>
	public void onDragFinished()
	{
		if (!makeCheck)
		{
			makeCheck = true;
			CheckNowState();
			OverToCheck();
		}
	}

	public void onStoppedMoving()
	{
		nowMove = false;
		if (!makeCheck)
		{
			makeCheck = true;
			CheckNowState();
			OverToCheck();
		}
		// Reads TargetUIScrollView without a null check, so a view must have been set. Overflowing
		// content is pulled back within bounds once motion stops.
		if (TargetUIScrollView.MoreThanClipRect)
		{
			TargetUIScrollView.RestrictWithinBounds(true, false, true);
		}
	}

	/// <summary>
	/// Order matters: spring-back wins over both loads. refreshUp needs canMakeUpLoad and
	/// refreshDown needs canMakeDownLoad. Otherwise any running auto-refresh countdown is
	/// cancelled.
	/// </summary>
	private void OverToCheck()
	{
		CheckNowState();
		makeCheck = false;
		if (!cloudMakeDownPush && TargetUIScrollView.canBackNow)
		{
			MoveBack();
		}
		else if (nowState == RefreshState.refreshUp && canMakeUpLoad)
		{
			TryToNewCallback();
		}
		else if (nowState == RefreshState.refreshDown && canMakeDownLoad)
		{
			TryToOldCallback();
		}
		else
		{
			StopAutoRefresh();
		}
	}

	/// <summary>
	/// SetNewRefreshLock clears the lock 0.5 s later, so repeated triggers in that window call
	/// NewsCallback only once. NewsCallback must be set.
	/// </summary>
	private void TryToNewCallback()
	{
		if (!newRefreshLock)
		{
			newRefreshLock = true;
			Invoke("SetNewRefreshLock", 0.5f);
			NewsCallback();
		}
	}

	/// <summary>
	/// Cancels the auto-refresh countdown before calling back.
	/// </summary>
	private void TryToOldCallback()
	{
		if (!oldRefreshLock)
		{
			StopAutoRefresh();
			oldRefreshLock = true;
			Invoke("SetOldRefreshLock", 0.5f);
			MoreOldsCallback();
		}
	}

	private void SetNewRefreshLock()
	{
		newRefreshLock = false;
	}

	private void SetOldRefreshLock()
	{
		oldRefreshLock = false;
	}

	/// <summary>
	/// An offset above max means a pull for new data. An offset below the threshold means the end
	/// is near. Example: min -2000 with preloading on and overflowing content gives a threshold of
	/// -500, so an offset of -600 yields refreshDown.
	/// </summary>
	private void CheckNowState()
	{
		if (!makeCheck || !(TargetUIScrollView != null))
		{
			return;
		}
		nowYValue = TargetUIScrollView.panel.clipOffset.y;
		int num = min;
		if (canPreload && TargetUIScrollView.MoreThanClipRect)
		{
			num += preloadValue;
		}
		if (nowYValue > (float)max)
		{
			TargetUIScrollView.canBackNow = false;
			TargetUIScrollView.BackOffset = new Vector2(0f, -60f);
			nowState = RefreshState.refreshUp;
		}
		else if (nowYValue < (float)num)
		{
			if (!cloudMakeDownPush)
			{
				TargetUIScrollView.canBackNow = true;
				TargetUIScrollView.BackOffset = Vector2.zero;
				nowState = RefreshState.none;
			}
			TargetUIScrollView.canBackNow = false;
			TargetUIScrollView.BackOffset = new Vector2(0f, 60f);
			nowState = RefreshState.refreshDown;
		}
		else
		{
			TargetUIScrollView.canBackNow = true;
			TargetUIScrollView.BackOffset = Vector2.zero;
			nowState = RefreshState.none;
		}
		SetTexture();
	}

	private void SetTexture()
	{
		if (nowState == RefreshState.refreshUp && canMakeUpLoad)
		{
			refreshButtonTween.ResetToBeginning();
			refreshButtonTween.PlayForward();
			ToolScript.ActiveObj(upLoading);
			ToolScript.DisActiveObj(downLoading);
		}
		else if (nowState == RefreshState.refreshDown && canMakeDownLoad)
		{
			ToolScript.ActiveObj(new List<GameObject> { downLoading, downLoadingRef });
			downLoadingLabel.text = "正在加载";
			ToolScript.DisActiveObj(upLoading);
		}
		else
		{
			ToolScript.DisActiveObj(new List<GameObject> { upLoading });
		}
	}

	public void ShowOwnMore()
	{
		canPreload = true;
	}

	/// <summary>
	/// Applied 0.5 s later through Invoke. It stops preloading and shows the no-more text.
	/// </summary>
	public void ShowNoMore()
	{
		Invoke("SetNoMore", 0.5f);
	}

	public void CloseRefresh()
	{
		ToolScript.DisActiveObj(downLoadingRef);
		ToolScript.DisActiveObj(downLoading);
	}

	private void SetNoMore()
	{
		canPreload = false;
		downLoadingLabel.text = "暂无更多";
		ToolScript.DisActiveObj(downLoadingRef);
	}

	/// <summary>
	/// After 0.5 s, preloading stops and LateUpdate's five-second countdown begins.
	/// </summary>
	public void ShowAutoRefresh()
	{
		Invoke("SetAutoRefresh", 0.5f);
	}

	private void SetAutoRefresh()
	{
		canPreload = false;
		downLoadingLabel.text = "大佬们正在喝水，请稍等~";
		ToolScript.DisActiveObj(downLoadingRef);
		autoRefreshTimeNow = 5f;
		makeAutoRefresh = true;
	}

	public void StopAutoRefresh()
	{
		makeAutoRefresh = false;
		autoRefreshTimeNow = 5f;
	}

	public void CloseMore()
	{
	}
}
