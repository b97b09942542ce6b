/*
 * Base component for a scrolling item list with pull-to-refresh. It creates a refresh tool and a
 * main menu as children only when they are first requested, anchors the tool's background to
 * targets set in the inspector, and sets the tool's down-push flag once the items overflow the
 * view. Subclasses supply list building, item initialisation and the load callbacks through the
 * empty virtual methods. After a load, SetRefreshValue or SetRefreshValueWait moves the tool back
 * and sets canRefresh to true again.
 */
using System.Collections.Generic;
using UnityEngine;


public class LoopAndRefreshBase : MonoBehaviour
{
    public MyUIScrollView myUIScrollView;
    public MyUIWrapContent myUIWrapContent;
    public GameObject itemPrefab;
    public GameObject refreshPrefab;
    public Transform TargetBottom; 
    public Vector2 TargetBottomValue;
    public Transform TargetUp; 
    public Vector2 TargetUpValue;
    public Vector3 BottomRefPosition;
    public Vector3 TopRefPosition;
    public bool haveRefButton;
    public GameObject mainMenuPrefab;

    protected RefreshTool refreshTool;
    protected GameObject mainMenu;

    [HideInInspector]
    protected bool canRefresh = true;
    /// <summary>
    /// Items created so far; CheckDownPushState counts them and adds up their LoopWidget sizes.
    /// </summary>
    protected List<GameObject> itemObjList = new List<GameObject>();

    protected int itemMaxNumber = 8;
    protected int singlePageMaxNumber = 4;

    protected bool mFirst = true;



    public virtual void FirstLogin()
    {
    }

    virtual protected void SetRefreshLineValue()
    {
    }

    virtual protected void SetWrapContentMinAndMaxValue()
    {
    }

    /// <summary>
    /// Sets the tool's down-push flag when there are more than singlePageMaxNumber items, or
    /// otherwise when the summed WidgetSize reaches the panel clip height. For example, three items
    /// of 120 in a 300-high clip sum to 360, so the flag is set. It never clears the flag, and it
    /// returns false when no tool exists.
    /// </summary>
    virtual protected bool CheckDownPushState()
    {
        if (refreshTool != null)
        {
            if (itemObjList.Count > singlePageMaxNumber)
            {
                refreshTool.cloudMakeDownPush = true;
            }
            else
            {
                //超出scrollview区域
                int i = 0;
                for (int j = 0; j <itemObjList.Count; j++)
                {
                    i += (int)itemObjList[j].GetComponent<LoopWidget>().WidgetSize;
                }
                if (i >= myUIScrollView.panel.baseClipRegion.w)
                {
                    refreshTool.cloudMakeDownPush = true;
                }
            }
            return refreshTool.cloudMakeDownPush;
        }
        return false;
    }

    protected void SetRefreshValue()
    {
        SetValue();
    }

    protected void SetRefreshValueWait()
    {
        // The 0.2 second delay calls SetValue by its name as a string, so renaming SetValue would
        // silently stop this call.
        Invoke("SetValue", 0.2f);
    }

    protected void SetValue()
    {
        if (refreshTool!=null)
        {
            refreshTool.MoveBack(false);
        }

        canRefresh = true;
    }

    protected virtual void CreateItemList(bool needResetPosition)
    {
        
    }

    protected virtual void CreateItem()
    {
    }

    protected virtual void GetMainMenu()
    {
        if (mainMenu == null)
        {
            mainMenu = Instantiate(mainMenuPrefab);

            // Parenting and then resetting local position and scale keeps the menu at the parent's
            // origin at unit scale.
            mainMenu.transform.parent = transform;
            mainMenu.transform.localPosition = Vector3.zero;
            mainMenu.transform.localScale = Vector3.one;
        }
    }

    protected virtual void GetRefreshTool()
    {
        if (refreshTool == null)
        {
            GameObject bj = (GameObject)Instantiate(refreshPrefab);
            bj.transform.parent = transform;
            bj.transform.localPosition = Vector3.zero;
            bj.transform.localScale = Vector3.one;
            
            refreshTool = bj.GetComponent<RefreshTool>();

            // Child lookups by name expect the prefab to contain background, DownRefreshState,
            // UpRefreshState and Panel/RefParent. In each anchor Vector2, x is the relative value
            // and y is the absolute offset, truncated to an int.
            UITexture uiTexture = refreshTool.transform.FindChild("background").GetComponent<UITexture>();

            uiTexture.bottomAnchor.target = TargetBottom;
            uiTexture.bottomAnchor.relative = TargetBottomValue.x;
            uiTexture.bottomAnchor.absolute = (int)TargetBottomValue.y;
            uiTexture.topAnchor.target = TargetUp;
            uiTexture.topAnchor.relative = TargetUpValue.x;
            uiTexture.topAnchor.absolute = (int)TargetUpValue.y;
            refreshTool.transform.FindChild("DownRefreshState").transform.localPosition = BottomRefPosition;
            refreshTool.transform.FindChild("UpRefreshState").transform.localPosition = TopRefPosition;

            if (haveRefButton)
                ToolScript.ActiveObj(refreshTool.transform.FindChild("Panel/RefParent").gameObject);
            else
                ToolScript.DisActiveObj(refreshTool.transform.FindChild("Panel/RefParent").gameObject);
        }
    }


    public virtual void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
    }

    public virtual void NewsCallback()
    {
    }

    public virtual void MoreOldsCallback()
    {
    }

    public virtual void LoadNewsFinished()
    {
    }

    public virtual void LoadMoreOldsFinished()
    {
    }
}
