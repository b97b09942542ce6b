using UnityEngine;

/// <summary>
/// The project's wrap content: NGUI's UIWrapContent plus RefreshChildren, which has every item filled again where it stands.
/// </summary>
public class MyUIWrapContent : UIWrapContent
{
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
