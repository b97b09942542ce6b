/*
 * Builds one season's map. SetInfo queues the map image download, spawns a clickable icon per
 * story and places two floating markers. The markers' clicks go to callbacks supplied by the
 * owner. storyCallBack is copied onto each icon as it is created, so it must be assigned before
 * SetInfo. The two marker callbacks must be assigned before the first click.
 */
using UnityEngine;

public class MapItemController : MonoBehaviour 
{
    public UITexture background;
    public Texture2D defualtImageBackground;
    public Texture2D defualtImageItem;
    public GameObject ItemPrefab;
    public Transform candTransform;
    public Transform crowTransform;
    [HideInInspector]
    public StorySeason tempInfo;
    public TweenPosition candTween;
    public TweenPosition crowTween;
    public UIEventListener.VoidDelegate storyCallBack;
    public ShowDelegate candidatesCallBack;
    public ShowDelegate crowdfundingCallBack;
    public delegate void ClickDelegate(GameObject go);
    public delegate void ShowDelegate();

	void Start () 
    {
	
	}

	void Update () 
    {
	
	}

    public void SetInfo(StorySeason info)
    {
        tempInfo = info;
        ToolScript.AddTextureToDownloadList(background, info.map, DownloadImageType.Thumbnail, false, null);
        int count = info.storyInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            CreateItem(info.storyInfoList[i]);
        }
        candTransform.SetPositionXY(info.soliX, info.soliY);
        crowTransform.SetPositionXY(info.raiseX, info.raiseY);
        SetTween(info);
    }

    private void SetTween(StorySeason info)
    {
        //漂浮动画
        if (candTween != null)
        {
            candTween.duration = 1.5f;
            // Each marker bobs 5 units either side of its spot over 1.5 s; soliY 200 tweens from
            // 205 to 195.
            candTween.from = new Vector3(info.soliX, info.soliY + 5, 0);
            candTween.to = new Vector3(info.soliX, info.soliY - 5, 0);
            candTween.PlayForward();
        }
        if (crowTween != null)
        {
            crowTween.duration = 1.5f;
            crowTween.from = new Vector3(info.raiseX, info.raiseY + 5, 0);
            crowTween.to = new Vector3(info.raiseX, info.raiseY - 5, 0);
            crowTween.PlayForward();
        }
    }

    private void CreateItem(StoryInfo info)
    {
        
        GameObject item = Instantiate(ItemPrefab) as GameObject;
        item.transform.parent = this.transform;
        item.transform.localPosition = new Vector3(0, 0, 0);
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localScale = Vector3.one;
        // The story id becomes the object name, so storyCallBack can tell which story was clicked
        // from the GameObject alone.
        item.name = info.id;
        UIEventListener.Get(item).onClick = storyCallBack;
        StoreLineItemController itemController = item.GetComponent<StoreLineItemController>();
        if (itemController != null)
        {
            itemController.SetInfo(info.icon, defualtImageItem, info.iconX, info.iconY);
        }
        // The position is applied after the item controller's SetInfo, at the story's own map
        // coordinates.
        item.transform.SetPositionXY(info.iconX, info.iconY);
    }

    public void OnClickForum()
    {
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS, true);
    }

    public void OnClickInclude()
    {

    }

    public void OnClickCand()
    {
        // Hands the click to the owner's callback; this controller itself never decides what
        // opens.
        candidatesCallBack();
    }

    public void OnClickCrow()
    {
        crowdfundingCallBack();
    }
}
