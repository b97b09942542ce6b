/*
 * Shows a head image on a UITexture, either as one still key frame or as a looping frame sequence
 * with a duration per frame. SetInfo stores the frame data and shows the key image. PlayMultiple
 * starts the loop, and Update then advances one frame each time the elapsed time reaches the
 * current frame's duration, until PlaySingle or StopPlay clears the flag.
 */
using UnityEngine;

public class AnimationHeadController : MonoBehaviour
{
	public UITexture tex;
		
	AnimationHeadInfoClass info;

	bool makeAnimation;

	/// <summary>
	/// Index of the next frame to show, kept within 0 to maxIndex-1.
	/// </summary>
	int nowIndex;

	float nowTime;

	/// <summary>
	/// Duration of the frame now shown, taken from timeList.
	/// </summary>
	float maxTime;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if(makeAnimation)
		{
			nowTime+=Time.deltaTime;
			if(nowTime>=maxTime)
			{
				nowTime=0;
				PlayNext();
			}
		}
	}

	void OnDisable()
	{

	}

	public void SetInfo(AnimationHeadInfoClass temp)
	{
		if(tex==null)
		{
			// Finds the UITexture on this object and adds one if it is absent, so later calls have
			// a target.
			tex=(UITexture)gameObject.GetComponent<UITexture>();
			if(tex==null)
			{
				gameObject.AddComponent<UITexture>();
				tex=(UITexture)gameObject.GetComponent<UITexture>();
			}
		}
		if(temp!=null)
		{
			// A null argument keeps the earlier frame data, so the last info's key image is shown
			// again.
			info = temp;
		}
		PlaySingle();
	}

	public void SetTex(Texture2D temp)
	{
		if(tex==null)
		{
			tex=(UITexture)gameObject.GetComponent<UITexture>();
			if(tex==null)
			{
				gameObject.AddComponent<UITexture>();
				tex=(UITexture)gameObject.GetComponent<UITexture>();
			}
		}
		if(tex!=null)
		{
			tex.mainTexture = temp;
		}
	}

	public void SetDefultImage(Texture2D temp)
	{
		if(tex==null)
		{
			tex=(UITexture)gameObject.GetComponent<UITexture>();
			if(tex==null)
			{
				gameObject.AddComponent<UITexture>();
				tex=(UITexture)gameObject.GetComponent<UITexture>();
			}
		}
		if(temp!=null&&tex!=null)
		{
			tex.mainTexture = temp;
		}
	}

	public void PlaySingle()
	{
		if(tex!=null&&info!=null&&info.keyImage!=null)
		{
			makeAnimation = false;
			tex.mainTexture = info.keyImage;
		}

	}

	public void PlayMultiple()
	{
		if(tex!=null&&info!=null)
		{
			// The first frame is shown at once rather than after a delay.
			PlayNext();
			makeAnimation = true;
		}
	}
	
	public void StopPlay()
	{
		// Resets to the first frame but leaves the current texture on screen.
		nowIndex=0;
		makeAnimation = false;
	}

	/// <summary>
	/// Example with maxIndex 3: index 2 shows frame 2 and wraps to 0 for the next call. A missing
	/// time or image entry leaves the previous duration or texture in place.
	/// </summary>
	void PlayNext()
	{
		if(tex!=null&&info!=null)
		{ 
			nowIndex%=info.maxIndex;
			if(nowIndex<info.timeList.Count)
			{
				maxTime=info.timeList[nowIndex];
			}
			if(nowIndex<info.imageList.Count)
			{
				tex.enabled=false;
				tex.mainTexture=info.imageList[nowIndex];
				tex.enabled=true;
			}
			nowIndex ++;
			nowIndex %= info.maxIndex;
		}
	}
}
