using UnityEngine;

/// <summary>
/// The project's wrap content: NGUI's UIWrapContent plus RefreshChildren, which has every item filled again where it stands.
/// Its lists count from the first item on (0 .. count-1, downwards in a vertical list), as the windows' minIndex 0 and
/// maxIndex count-1 say.
/// </summary>
public class MyUIWrapContent : UIWrapContent
{
	protected override int RealIndex(Vector3 localPosition)
	{
		int realIndex = base.RealIndex(localPosition);
		return mScroll != null && mScroll.movement == UIScrollView.Movement.Vertical ? -realIndex : realIndex;
	}

	public void RefreshChildren()
	{
		if (mChildren.Count == 0 || !CacheScrollView())
		{
			SortBasedOnScrollMovement();
			return;
		}
		for (int i = 0; i < mChildren.Count; ++i)
		{
			if (mChildren[i] != null)
			{
				UpdateItem(mChildren[i], i);
			}
		}
	}
}
