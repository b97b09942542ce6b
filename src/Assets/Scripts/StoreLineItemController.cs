/*
 * Loads a store thumbnail and then makes it bob. SetInfo saves the base position and queues the
 * download with LoadImageFinish as its callback. LoadImageFinish then runs a 1.5 s tween across
 * the base height.
 */
using UnityEngine;

public class StoreLineItemController : MonoBehaviour
{
	public UITexture theTexture;

    public TweenPosition thePosition;

    private Vector2 iconPosition;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetInfo(string url,Texture2D defualtImageItem,float theX,float theY)
    {
        iconPosition = new Vector2(theX, theY);
        ToolScript.AddTextureToDownloadListUsedTextureChild(theTexture, url, DownloadImageType.Thumbnail, false, true, LoadImageFinish, defualtImageItem);
    }

    public void LoadImageFinish()
    {
        if (thePosition != null)
        {
            thePosition.duration = 1.5f;
            float tempY = GetValue();
            // With a base y of 100 and an offset of 4, the tween runs from 104 to 96. A negative
            // offset reverses the direction.
            thePosition.from = new Vector3(iconPosition.x,iconPosition.y+ tempY,0);
            thePosition.to = new Vector3(iconPosition.x, iconPosition.y - tempY,0);
            thePosition.PlayForward();
        }
    }

    private float GetValue()
    {
       // The integer range is -10..9, so each sign comes up in 10 of the 20 values. The result is
       // 3 to 6 units either way.
       int tempNumber = Random.Range(-10,10);
        if (tempNumber < 0)
        {
            return Random.Range(-6f,-3f);
        }
        return Random.Range(3f, 6f);
    }
}
