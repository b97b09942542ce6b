/*
 * While needCheckPosition is set and a reader controller is attached, each physics step projects
 * the image's corners to screen space. When the image spans the screen's vertical middle, it
 * reports this object's name as the reader's current position.
 */
using UnityEngine;

public class ChapterImageItemController : MonoBehaviour
{
    public UITexture image;

    [HideInInspector]
    public bool needCheckPosition = false;
    public StoryReadWindowController tempStoryReadWindowController = null;

    Vector3[] corners;
    float yValue;

    void Start()
    {
        // Half the screen height is captured once at Start. It is the line the image must
        // straddle.
        yValue = Screen.height / 2f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        if (needCheckPosition && tempStoryReadWindowController != null)
        {
            corners = image.worldCorners;
            // With NGUI's corner order, corners[0] is the bottom-left and corners[1] the top-left,
            // so the test is bottom below the middle and top above it.
            if (Camera.main.WorldToScreenPoint((Vector3)corners[0]).y < yValue)
            {
                if (Camera.main.WorldToScreenPoint((Vector3)corners[1]).y > yValue)
                {
                    tempStoryReadWindowController.nowReadNumber = gameObject.name;
                }
            }
        }
    }
}
