/*
 * Lists hot stories in a UIGrid, one item per WordMapManager.hotStoryList entry. Each enable hides
 * the loading indicator and runs the background. It then requests the list from the server when it
 * is empty, or builds items when none exist yet. SetHotStoryUI brings the item count in line with
 * the list, adding items for new entries or destroying items from the end. Existing items are not
 * refreshed with new data.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelWorldHotStoryController : MonoBehaviour
{
    public UIGrid hotStoryGridParent;
    public GameObject hotStoryPrefab;

	List<GameObject> hotStoryObjList = new List<GameObject>();

	void Start () 
    {
	
	}
	void Update () {
	
	}

    void OnEnable()
    {
        WindowManager.sInstance.HideFish();
        //marquee on the background
        CoroutineProvider.sInstance.RunBackground();


        FirstLogin();
    }

    //the First Time to Get Message
    public void FirstLogin()
    {
        if (WordMapManager.hotStoryList.Count == 0)
        {
            WindowManager.sInstance.ShowFish();
            GetServerDataControler.GDC.GetWorldHotStoryList(this.gameObject);
        }
        else
        {
            if (hotStoryObjList.Count == 0)
            {
                SetHotStoryUI();
            }
        }
    }

    //set the ui
    private void SetHotStoryUI()
    {
        // Equal counts mean nothing changes, even if the list contents differ from what the items
        // show.
        if (WordMapManager.hotStoryList.Count != hotStoryObjList.Count)
        {
            if (WordMapManager.hotStoryList.Count > hotStoryObjList.Count)
            {
                int count = WordMapManager.hotStoryList.Count - hotStoryObjList.Count;

                // Each new item takes the next index, so 5 entries against 2 items create items 2,
                // 3 and 4, each set from the matching list entry.
                for (int i = 0; i < count; i++)
                {
                    int tempIndex = hotStoryObjList.Count;

                    GameObject go = CreateItem(tempIndex.ToString(), hotStoryPrefab, hotStoryGridParent.transform);
                    go.GetComponent<HotStoryItemController>().SetInfo(WordMapManager.hotStoryList[tempIndex], tempIndex);
                    hotStoryObjList.Add(go);
                }

                // repositionNow makes the grid lay out the new items.
                hotStoryGridParent.repositionNow = true;
            }
            else
            {
                int count = hotStoryObjList.Count - WordMapManager.hotStoryList.Count;

                for (int i = 0; i < count; i++)
                {
                    // Removes from the end of the list; the index guard stops the loop once the
                    // list is empty.
                    int tempIndex = hotStoryObjList.Count-1;

                    if (tempIndex >= 0)
                    {
                        ToolScript.DestoryGameobjectList(hotStoryObjList[tempIndex]);
                        hotStoryObjList.RemoveAt(tempIndex);
                    }
                }
            }
        }
    }

    //Create the item
    private GameObject CreateItem(string name, GameObject tempPrefab, Transform tempParent)
    {
        GameObject tempIcon = Instantiate(tempPrefab) as GameObject;

        tempIcon.transform.parent = tempParent;
        tempIcon.transform.localPosition = Vector3.zero;
        tempIcon.transform.localEulerAngles = Vector3.zero;
        tempIcon.transform.localScale = Vector3.one;
        tempIcon.name = name;

        return tempIcon;
    }

    /// <summary>
    /// Success rebuilds from the updated list; failure only hides the indicator and shows an error
    /// tip.
    /// </summary>
    public void GetHotStorySuccess()
    {
        WindowManager.sInstance.HideFish();
        SetHotStoryUI();
    }

    public void GetHotStoryFail()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
}
