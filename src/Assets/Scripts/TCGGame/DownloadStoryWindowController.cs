/*
 * Holds references for a scroll list of story items built from a prefab. Its only behaviour is
 * calling ToolScript.CleanMemery whenever the window is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class DownloadStoryWindowController : MonoBehaviour
{
    public UIScrollView myUIScrollView;
    public UIWrapContent myUIWrapContent;
    public GameObject itemPrefab;
    protected List<GameObject> itemObjList = new List<GameObject>();

    #region try

    private void Start()
    {

    }

    private void Update()
    {
    }
    private void OnDisable()
    {
        ToolScript.CleanMemery();
    }
    #endregion
}
