using UnityEngine;

/// <summary>
/// The project's scroll view: NGUI's UIScrollView plus what RefreshTool's pull-to-refresh and the list windows use:
/// a remembered start position to go back to, and a hold (BackOffset) that keeps the loading row in view while canBackNow is false.
/// </summary>
public class MyUIScrollView : UIScrollView
{
	[HideInInspector]
	public bool canBackNow = true;

	[HideInInspector]
	public Vector2 BackOffset = Vector2.zero;

	private bool tempSaved;
	private Vector3 tempPosition;
	private Vector2 tempClipOffset;

	/// <summary>Whether the content is taller than the panel's clipping area.</summary>
	public bool MoreThanClipRect
	{
		get
		{
			if (panel == null)
			{
				return false;
			}
			return bounds.size.y > panel.baseClipRegion.w;
		}
	}

	/// <summary>Remembers the current position as the start position.</summary>
	public void SetTemp()
	{
		tempSaved = true;
		tempPosition = transform.localPosition;
		tempClipOffset = panel != null ? panel.clipOffset : Vector2.zero;
	}

	/// <summary>Back to the start position at once.</summary>
	public void ResetPositionZero()
	{
		if (!tempSaved)
		{
			SetTemp();
			return;
		}
		DisableSpring();
		currentMomentum = Vector3.zero;
		transform.localPosition = tempPosition;
		if (panel != null)
		{
			panel.clipOffset = tempClipOffset;
		}
		InvalidateBounds();
	}

	/// <summary>From the start position, scrolls that far down the content.</summary>
	public void SetPositionValue(float value)
	{
		ResetPositionZero();
		MoveRelative(new Vector3(0f, value, 0f));
		RestrictWithinBounds(true);
	}

	/// <summary>Brings the content back inside the panel; back = true also ends the hold (canBackNow, no BackOffset).</summary>
	public void GoBack(bool back)
	{
		if (back)
		{
			canBackNow = true;
			BackOffset = Vector2.zero;
		}
		if (canBackNow)
		{
			RestrictWithinBounds(false);
		}
		else
		{
			RestrictWithinBounds(true);
			MoveRelative(new Vector3(BackOffset.x, BackOffset.y, 0f));
		}
	}
}
