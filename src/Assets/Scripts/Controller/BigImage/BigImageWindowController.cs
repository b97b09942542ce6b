/*
 * Shows a swipeable row of thumbnails from the shared image list and lets the user zoom one into a
 * draggable big image, by double tap or two-finger pinch, and save it to the album. Start measures
 * the screen diagonal, hooks the centering callback and builds one cell per URL; a coroutine then
 * centers the chosen index and sets initFinish, which gates pinch handling in FixedUpdate.
 * OnCenterCallback tracks the centered cell in now, which the counter, save button and zoom all
 * read. Zoom state is DragPanel being active plus nowBigImage's size relative to the centered
 * cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BigImageWindowController : TipWindowParent
{
	public UILabel numberInfo;

	public UICenterOnChild center;

	public UIGrid parentGrid;

	public GameObject ImagePrefab;
	
	public UISprite saveButtonSprite;

	public UILabel saveButtonText;

	public GameObject DragPanel;

	public UIScrollView DragScrollView;

	public UITexture nowBigImage;
	
	public UIDragScrollView centerImageDragScrollView;
	
	UIDragScrollView nowShowImageDragScrollView;
	
	List<UITexture> imageList=new List<UITexture>(); 
	
	/// <summary>
	/// Index of the centered cell, parsed from its object name; -1 until the first centering.
	/// </summary>
	int now=-1;

	/// <summary>
	/// Names of images saved so far, which equal their indices, so the save button shows the saved
	/// state for them.
	/// </summary>
	List<string> finishList=new List<string>();

	float theCellWidth;

	/// <summary>
	/// Screen diagonal in pixels; pinch distance is divided by it to get a scale change.
	/// </summary>
	float screenLineLength=1f;
	
	/// <summary>
	/// Scale at the start of the pinch, added to the pinch-derived change.
	/// </summary>
	float imageBackScale=1f;
	
	Vector2 nowShowImagezSize=new Vector2();
	
	float scaleValue=1.414f;

	/// <summary>
	/// Finger distance when the second touch began.
	/// </summary>
	float baseLineLength;

	float nowTouchMoveLength;

	Vector3 oldPosition;

	Vector3 newPosition;

	/// <summary>
	/// Set after the first centering; FixedUpdate ignores touches before that.
	/// </summary>
	bool initFinish;
	
	void Start ()
	{
		screenLineLength=GetLength(Screen.width,Screen.height);

		theCellWidth=parentGrid.cellWidth;

		center.onCenter=OnCenterCallback;

		SetInfo();

		CoroutineProvider.sInstance.tipBack=OnClickClose;
	}
	
	void Update ()
	{

	}

	void FixedUpdate()
	{
		if(initFinish)
		{
			if(Input.touchCount>1)
			{
				// On the second finger's touch down, record the base distance and take the current
				// zoom as the starting scale: 1 when not zoomed, else big-image width over cell
				// width.
				if(Input.GetTouch(1).phase==TouchPhase.Began)
				{
					baseLineLength=GetLength(Input.GetTouch(0).position,Input.GetTouch(1).position);

					nowTouchMoveLength=0;
					if(!DragPanel.activeSelf)
					{
						imageBackScale=1;
					}
					else
					{
						imageBackScale=nowBigImage.width/nowShowImagezSize.x;
					}
					SetImageScale();
					
				}
				else if(Input.GetTouch(0).phase==TouchPhase.Moved||Input.GetTouch(1).phase==TouchPhase.Moved)
				{
					nowTouchMoveLength=GetLength(Input.GetTouch(0).position,Input.GetTouch(1).position)-baseLineLength;

					SetImageScale();
				}
				// While two fingers are down, dragging and centering are switched off so the pinch
				// doesn't also scroll the row.
				nowShowImageDragScrollView.enabled=false;
				centerImageDragScrollView.enabled=false;
				center.enabled=false;
			}
			else if(Input.touchCount==0)
			{
				// After release, a zoom beyond twice the cell size is snapped back to exactly
				// twice.
				if(DragPanel.activeSelf&&nowBigImage.width>2*nowShowImagezSize.x)
				{
					nowBigImage.width=Mathf.FloorToInt(nowShowImagezSize.x*2);
					nowBigImage.height=Mathf.FloorToInt(nowShowImagezSize.y*2);
				}
			}
			else
			{
				// With one finger down, pinch state is cleared and dragging and centering are
				// turned back on.
				baseLineLength=0;

				nowTouchMoveLength=0;
				nowShowImageDragScrollView.enabled=true;
				centerImageDragScrollView.enabled=true;
				center.enabled=true;
			}
		}

	}

	public void SetInfo()
	{
		// Cells are created in list order, so each cell's name equals its index into
		// ShowImageArray and imageList.
		for(int i=0,imax=AllTempData.sInstance.ShowImageArray.Count;i<imax;++i)
		{
			CreateItem(i,AllTempData.sInstance.ShowImageArray[i]);
		}
		CoroutineProvider.sInstance.StartCoroutine(SetPosition());	

	}

	IEnumerator SetPosition()
	{
		if(AllTempData.sInstance.ShowImageArray.Count>0)
		{
			if(AllTempData.sInstance.ShowImageIndex>=0&&AllTempData.sInstance.ShowImageIndex<AllTempData.sInstance.ShowImageArray.Count)
			{
				// Waits for end of frame so the new cells are laid out before centering; an index
				// out of range falls back to the first image.
				yield return new WaitForEndOfFrame();
				center.CenterOn(imageList[AllTempData.sInstance.ShowImageIndex].transform);
			}
			else
			{
				yield return new WaitForEndOfFrame();
				center.CenterOn (imageList [0].transform);
			}
			initFinish=true;
		}
		
	}
	
	void CreateItem(int i,string url)
	{
		GameObject tempGO = (GameObject)Instantiate(ImagePrefab);
		tempGO.transform.parent=parentGrid.transform;
		
		// Places cells relative to the requested index, so that image starts near the center.
		tempGO.transform.localPosition=new Vector3((i-AllTempData.sInstance.ShowImageIndex)*theCellWidth,0f,0f);
		tempGO.transform.localEulerAngles= Vector3.zero;
		tempGO.transform.localScale=Vector3.one;
		tempGO.name = i.ToString();
		UITexture tempButton = tempGO.GetComponent< UITexture >() as UITexture;
		if(tempButton!=null){
			// Cells start at 160x160; LoadFinishDelegate later shrinks oversized loaded images.
			tempButton.width=160;
			tempButton.height=160;
			tempButton.autoResizeBoxCollider=true;
			imageList.Add(tempButton);
			ToolScript.AddTextureToDownloadList(tempButton,url,DownloadImageType.Thumbnail,true,LoadFinishDelegate);
		}

		UIEventTrigger temData=tempButton.GetComponent< UIEventTrigger>() as UIEventTrigger;
		EventDelegate.Add(temData.onClick,OnSingleClick);
		EventDelegate.Add(temData.onDoubleClick,TheDoubleClick);

	}
	
	public void SetNumber()
	{
		// The counter is blank for a single image or while zoomed; otherwise it reads 3/5 when the
		// third of five images is centered.
		if(AllTempData.sInstance.ShowImageArray.Count==1||DragPanel.activeSelf)
		{
			numberInfo.text=string.Empty;
		}
		else
		{
			numberInfo.text=(now+1).ToString()+"/"+AllTempData.sInstance.ShowImageArray.Count;
		}
	}
	
	public void OnClickSave()
	{
		// Only a thumbnail already cached on disk is saved; the index string comes back to
		// SaveFinish as the id.
		string tempName= ToolScript.GetFileName(AllTempData.sInstance.ShowImageArray[now]);
		string path=ToolScript.GetImagePath(DownloadImageType.Thumbnail)+tempName;
		if(System.IO.File.Exists(path))
		{
			AndroidAndIos.sInstance.SaveImage(path,now.ToString(),SaveFinish);
		}
	}

	public void OnSingleClick()
	{
		OnClickClose();
	}
	
	public void TheDoubleClick()//双击
	{
		// Double tap toggles zoom: when zoomed it clears and hides the big image; otherwise it
		// shows the centered texture at twice its pixel size, unless that texture is missing or
		// the default placeholder.
		DragScrollView.ResetPosition();
		nowBigImage.transform.localPosition=Vector3.zero;

		if(DragPanel.activeSelf)
		{
			nowBigImage.mainTexture=null;
			nowBigImage.height=10;
			nowBigImage.width=10;
			ToolScript.DisActiveObj(DragPanel);
			
			nowShowImageDragScrollView.enabled=true;
			centerImageDragScrollView.enabled=true;
			center.enabled=true;
		}
		else
		{
			
			if((imageList[now].mainTexture ) !=null&& ((imageList[now].mainTexture ) !=AllTempData.sInstance.defaultTexture))
			{
				nowBigImage.mainTexture=imageList[now].mainTexture;
				nowBigImage.MarkAsChanged();
				nowBigImage.height=nowBigImage.mainTexture.height*2;
				nowBigImage.width=nowBigImage.mainTexture.width*2;
				// The collider is resized to match so the enlarged image can be dragged across its
				// whole area.
				nowBigImage.GetComponent<BoxCollider>().size=new Vector2(nowBigImage.width,nowBigImage.height);
	
				nowShowImageDragScrollView.enabled=true;
				centerImageDragScrollView.enabled=true;
				center.enabled=true;
				ToolScript.ActiveObj(DragPanel);
				

			}
		}
		SetNumber ();
	}

	void SetImageScale()
	{
		// New scale is the distance change over the screen diagonal times 1.414 plus the starting
		// scale. Example: diagonal 1000, fingers 250 further apart, start 1 gives
		// 250/1000*1.414+1, about 1.35.
		float length=nowTouchMoveLength/screenLineLength*scaleValue+imageBackScale;
		if(DragPanel.activeSelf)
		{
			// While zoomed, size is capped at three times the cell size, and a scale below 1
			// closes the zoom.
			if(length>3.0f)
			{
				nowBigImage.width=Mathf.FloorToInt(nowShowImagezSize.x*3.0f);
				nowBigImage.height=Mathf.FloorToInt(nowShowImagezSize.y*3.0f);
			}
			else if(length<1.0f)
			{
				DragScrollView.ResetPosition();
				nowBigImage.mainTexture=null;
				imageBackScale=1;
				ToolScript.DisActiveObj(DragPanel);
				SetNumber();
				nowBigImage.transform.localPosition=Vector3.zero;
			}
			else
			{
				nowBigImage.width=Mathf.FloorToInt(nowShowImagezSize.x*length);
				nowBigImage.height=Mathf.FloorToInt(nowShowImagezSize.y*length);
			}
		}
		else
		{
			// When not zoomed, spreading the fingers more than 20 pixels opens the big image at
			// the cell's size.
			if(nowTouchMoveLength>20)
			{
				length=1;
				DragScrollView.ResetPosition();
				nowBigImage.mainTexture=imageList[now].mainTexture;
				nowBigImage.MarkAsChanged();
				nowBigImage.width=Mathf.FloorToInt(nowShowImagezSize.x*length);
				nowBigImage.height=Mathf.FloorToInt(nowShowImagezSize.y*length);
				nowBigImage.transform.localPosition=Vector3.zero;
				
				ToolScript.ActiveObj(DragPanel);
				SetNumber();
			}
		}
	}

	public void SaveFinish(string id)
	{
		if(!string.IsNullOrEmpty(id)&&!finishList.Contains(id))
		{
			finishList.Add(id);
		}
		SetImage();
	}

	void SetImage()
	{
		// The button's color and text show whether the centered image's index is in finishList.
		if(finishList.Contains(imageList[now].gameObject.name))
		{
			saveButtonSprite.color=new Color32(76,140,63,255);
			saveButtonText.text="保存成功";
		}
		else
		{
			saveButtonSprite.color=new Color32(92,90,94,255);
			saveButtonText.text="保存到相册";
		}
	}
	
	public void OnCenterCallback(GameObject centeredObject) 
	{
		// Reacts only when a different cell is centered; that cell's size becomes the zoom base,
		// and the big image is reset if not zoomed.
		if(now!=int.Parse(centeredObject.name))
		{
			now=int.Parse(centeredObject.name);
			SetNumber();
			SetImage();
			nowShowImageDragScrollView=imageList[now].GetComponent<UIDragScrollView>() as UIDragScrollView;
			nowShowImagezSize=new Vector2(imageList[now].width,imageList[now].height);
			if(!DragPanel.activeSelf)
			{
				DragScrollView.ResetPosition();
				nowBigImage.transform.localPosition=Vector3.zero;
				nowBigImage.mainTexture=null;
				imageBackScale=1;
			}
		}
	}

	public void LoadFinishDelegate()
	{
		// Runs after an image finishes loading; refits every cell and refreshes the zoom base size
		// of the centered one.
		for(int i=0,imax=imageList.Count;i<imax;++i)
		{
			Check(imageList[i]);
			imageList[i].autoResizeBoxCollider=true;
			if(i==now)
			{
				nowShowImagezSize=new Vector2(imageList[now].width,imageList[now].height);
			}
		}
	}

	void Check(UITexture temp)
	{
		
		// Scales the texture down, keeping its aspect, so height fits within 1136 and width within
		// 640. Example: 1280x2272 gives ratios 2 and 2, so it becomes 640x1136; smaller images are
		// left as they are.
		float tempHeight=((float)temp.height)/1136.0f;
		
		float tepmWidth=((float)temp.width)/640.0f;
		
		float tempLength=tempHeight>tepmWidth?tempHeight:tepmWidth;
		
		if(tempLength>1.0f)
		{
			
			tempLength=1.0f/tempLength;
			temp.height=(int)(temp.height*tempLength);
			temp.width=(int)(temp.width*tempLength);
			
		}
	}

	/// <summary>
	/// Euclidean distance between two points, through the width and height overload.
	/// </summary>
	float GetLength(Vector2 position0,Vector2 position1)
	{
		return GetLength(position0.x-position1.x,position0.y-position1.y);
	}
	
	float GetLength(float w,float h)
	{
		return Mathf.Sqrt(Mathf.Pow(w,2)+Mathf.Pow(h,2));
	}

}
