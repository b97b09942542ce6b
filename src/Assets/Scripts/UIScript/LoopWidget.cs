/*
 * Item in a looping scroll list whose size is its background's width for horizontal scrolling and
 * its height otherwise. Without a parent scroll view (looked up in Start) or a background, the
 * cached widgetSize is used instead. Setting the size truncates it to whole pixels, so 120.7
 * becomes 120.
 */
using UnityEngine;

public class LoopWidget : MonoBehaviour
{
	[HideInInspector]
	public int realIndex;
	[HideInInspector]
	public string id = "";
	public UITexture background;
	private float widgetSize;
	[HideInInspector]
	public float WidgetSize
	{
		get
		{
			if (parentScrollView != null && background != null)
			{
				if (parentScrollView.movement == UIScrollView.Movement.Horizontal)
				{
					return background.width;
				}
				else
				{
					return background.height;
				}
			}
			else
			{
				return widgetSize;
			}
		}
		set
		{
			widgetSize = value;
			if (parentScrollView != null && background != null)
			{
				if (parentScrollView.movement == UIScrollView.Movement.Horizontal)
				{
					background.width = (int)value;
				}
				else
				{
					background.height = (int)value;
				}
			}
		}
	}
	[HideInInspector]
	public UIScrollView parentScrollView;

	void Start () 
	{
		parentScrollView = transform.GetComponentInParent<UIScrollView>();
	}

	void Update () 
	{
		
	}

	public int GetSize(bool mHorizontal)
	{
		// Returns 0 when there is no background to measure.
		if (background == null)
		{
			return 0;
		}
		return mHorizontal ? background.width : background.height;
	}
}
