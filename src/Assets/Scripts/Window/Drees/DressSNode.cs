/*
 * Loads a Spine character from an asset bundle and plays it on `targetAnimation`. `SetInfo` reads
 * the bundle's "config" JSON. It then loads the atlas text, texture and skeleton JSON listed for
 * the requested atlas name. `InitData` builds a `SkeletonDataAsset` from these at runtime.
 * `endDelegate` is attached to the animation state's `End` event, so a finished animation from the
 * SC list queues another SC pick followed by an SI or SS pick. `animationLock`, cleared by
 * `LateUpdate`, makes `endDelegate` ignore further `End` events for five frames after it acts.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using System;
using Spine;

public class SpineController : MonoBehaviour 
{
	public SkeletonAnimation targetAnimation;
	public Shader spineShader;
	public MeshRenderer tempMeshRenderer;
	/// <summary>
	/// Parsed from the bundle's config; stays null until `SetInfo` succeeds, and the
	/// animation-queuing methods do nothing while it is null.
	/// </summary>
	SpineBaseInfo tempSpineBaseInfo;
	TextAsset atlasInfo;	
	/// <summary>
	/// Key into `atlasInfoDic` for every later lookup; set only when the bundle contains "config".
	/// </summary>
	string nowAtlasName = string.Empty; 
	/// <summary>
	/// True selects the SI animation list, false the SS list, for the second pick of each sequence.
	/// </summary>
	bool isCloth = true ;
	Texture2D tex;
	TextAsset animationInfo;
	SkeletonDataAsset tempSDA;

	/// <summary>
	/// Set by `endDelegate` and counted down in `LateUpdate`, so a burst of `End` events within a
	/// few frames queues only one new sequence.
	/// </summary>
	bool animationLock = false;
	int lockNumber = 0;
	
	void Start()
	{
		tempMeshRenderer.sortingOrder = 1;
		tempMeshRenderer.sortingLayerName = "spine";
	}
	
	void Update()
	{
		
	}
	void LateUpdate()
	{
		if (animationLock)
		{
			lockNumber++;
			// The lock is set during one frame, and this check releases it on the fifth
			// `LateUpdate` after that.
			if (lockNumber >= 5)
			{
				animationLock = false;
				lockNumber = 0;
			}
		}
	}
	
	void OnDisable()
	{
		Resources.UnloadUnusedAssets();
	}
	public void SetInfo(AssetBundle package, string tempAtlasName , bool tempIsCloth)
	{
		// Missing input destroys this object and returns before `package.Unload`, so the bundle
		// stays loaded on this path only.
		if (package == null || string.IsNullOrEmpty (tempAtlasName)) {
			ToolScript.DestoryGameobjectList(this.gameObject);
			return ;		
		}
		// Each failure branch below destroys the object but still falls through to
		// `package.Unload(false)`.
		if(package.Contains("config"))
		{
			nowAtlasName = tempAtlasName ;
			isCloth = tempIsCloth;
			TextAsset infos = package.LoadAsset ("config") as TextAsset;
			if (infos != null) {
				Hashtable infoHash = MiniJSON.jsonDecode (infos.text) as Hashtable;

				if (infoHash != null) {
					tempSpineBaseInfo = new SpineBaseInfo (infoHash);
					// All three asset names come from the config entry for `tempAtlasName`, and
					// `InitData` relies on all three being loaded.
					atlasInfo = package.LoadAsset (tempSpineBaseInfo.atlasInfoDic [tempAtlasName].atlasName, typeof(TextAsset)) as TextAsset;
					tex = package.LoadAsset (tempSpineBaseInfo.atlasInfoDic [tempAtlasName].imageName, typeof(Texture2D)) as Texture2D;
					// The texture is renamed to the atlas name.
					tex.name = tempAtlasName ;
					animationInfo = package.LoadAsset (tempSpineBaseInfo.atlasInfoDic [tempAtlasName].animationName, typeof(TextAsset)) as TextAsset;
					InitData ();
				} else {
					ToolScript.DestoryGameobjectList(this.gameObject);
				}
			} else {
				ToolScript.DestoryGameobjectList(this.gameObject);
			}
		} else {
			ToolScript.DestoryGameobjectList(this.gameObject);
		}
		package.Unload(false);
	}
	
	/// <summary>
	/// Clears the tracks, then queues ten random animations from the skeleton's full list; picks
	/// may repeat.
	/// </summary>
	public void changeAnimation()
	{
		if(targetAnimation!=null && targetAnimation.skeletonDataAsset !=null)
		{
			CleanAnimation();
			SkeletonData lD = targetAnimation.skeletonDataAsset.GetSkeletonData(false);
			int rLength = lD.Animations.Count;
			if(rLength > 0)
			{
				for (int i = 0; i < 10; i++) {
					int rIndex = UnityEngine.Random.Range (0, rLength);
					string iAnimation = lD.Animations.Items [rIndex].Name;
					
					// Removing before adding keeps exactly one `endDelegate` subscription however
					// often this runs.
					targetAnimation.state.End -= endDelegate;
					targetAnimation.state.End += endDelegate;
					targetAnimation.state.AddAnimation (0, iAnimation, false, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Plays `aniName` only if the skeleton has an animation of that name; otherwise the current
	/// tracks are left untouched.
	/// </summary>
	public void changeAnimation(string aniName,bool loop = false)
	{
		if(targetAnimation!=null && targetAnimation.skeletonDataAsset !=null)
		{

			SkeletonData lD = targetAnimation.skeletonDataAsset.GetSkeletonData(false);
			int rLength = lD.Animations.Count;
			bool canPlay = false;
			for(int i =0,e = rLength;i<e;i++)
			{
				if(lD.Animations.Items[i].Name == aniName)
				{
					canPlay = true;
					break;
				}
			}

			if(canPlay)
			{
				CleanAnimation();
				targetAnimation.state.End -= endDelegate;
				targetAnimation.state.End += endDelegate;
				targetAnimation.state.SetAnimation (0, aniName, loop);
			}
		}
	}
	
	public void changeAnimationCrow()
	{
		if(targetAnimation!=null && targetAnimation.skeletonDataAsset !=null)
		{
			CleanAnimation();
			AddCrowAnimationList();
		}
	}
	
	/// <summary>
	/// Queues one random SC animation, then one random SI (cloth) or SS animation, skipping any
	/// empty list. For example, SC ["a","b"], isCloth true, SI ["x"] queues "a" or "b", then "x".
	/// </summary>
	void AddCrowAnimationList()
	{
		if (tempSpineBaseInfo != null) 
		{
			if( targetAnimation!=null && targetAnimation.skeletonDataAsset !=null)
			{
				SkeletonData lD = targetAnimation.skeletonDataAsset.GetSkeletonData(false);
				targetAnimation.state.End -= endDelegate;
				targetAnimation.state.End += endDelegate;
				
				int rLength = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSCList.Count;
				if(rLength > 0)
				{
					int rIndex = UnityEngine.Random.Range (0, rLength);
					string iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSCList[rIndex];
					targetAnimation.state.AddAnimation (0, iAnimation, false, 0);
					
				}
				if(isCloth)
				{
					rLength = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSIList.Count;
					if(rLength > 0)
					{
						int rIndex = UnityEngine.Random.Range (0, rLength);
						string iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSIList[rIndex];
						targetAnimation.state.AddAnimation (0, iAnimation, false, 0);
						
					}
				}
				else
				{
					rLength = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSSList.Count;
					if(rLength > 0)
					{
						int rIndex = UnityEngine.Random.Range (0, rLength);
						string iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSSList[rIndex];
						targetAnimation.state.AddAnimation (0, iAnimation, false, 0);
						
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same as the overload above, but rerolls the second pick while it equals `tempName`. After 31
	/// rerolls it gives up and queues the match anyway, so a one-entry list equal to `tempName`
	/// still plays it.
	/// </summary>
	void AddCrowAnimationList(string tempName)
	{
		if (tempSpineBaseInfo != null) 
		{
			if( targetAnimation!=null && targetAnimation.skeletonDataAsset !=null)
			{
				SkeletonData lD = targetAnimation.skeletonDataAsset.GetSkeletonData(false);
				targetAnimation.state.End -= endDelegate;
				targetAnimation.state.End += endDelegate;
				
				int rLength = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSCList.Count;
				
				if(rLength > 0)
				{
					int rIndex = UnityEngine.Random.Range (0, rLength);
					string iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSCList[rIndex];
					targetAnimation.state.AddAnimation (0, iAnimation, false, 0);
					
				}
				
				if(isCloth)
				{
					rLength = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSIList.Count;
					
					if(rLength > 0)
					{
						int rIndex = UnityEngine.Random.Range (0, rLength);
						int count = 0;
						string iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSIList[rIndex];
						while(iAnimation == tempName )
						{
							rIndex = UnityEngine.Random.Range (0, rLength);
							iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSIList[rIndex];
							count ++ ;
							if(count > 30)
								break;
						}
						targetAnimation.state.AddAnimation (0, iAnimation, false, 0);
						
					}
				}
				else
				{
					rLength = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSSList.Count;
					
					if(rLength > 0)
					{
						int rIndex = UnityEngine.Random.Range (0, rLength);
						int count = 0;
						string iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSSList[rIndex];
						while(iAnimation == tempName)
						{
							rIndex = UnityEngine.Random.Range (0, rLength);
							iAnimation = tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSSList[rIndex];
							count ++ ;
							if(count > 30)
								break;
						}
						targetAnimation.state.AddAnimation (0, iAnimation, false, 0);
						
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only on track 0 and only when the current entry's animation is in the SC list. It
	/// passes the already-queued next animation's name so that pick is not immediately repeated.
	/// </summary>
	public void endDelegate (Spine.AnimationState state, int trackIndex)
	{
		if( tempSpineBaseInfo!=null && targetAnimation!=null && targetAnimation.skeletonDataAsset !=null && !animationLock)
		{
			animationLock = true;
			targetAnimation.ResetParent();
			switch (trackIndex) {
			case 0:
				if (tempSpineBaseInfo.atlasInfoDic [nowAtlasName].animationSCList.Contains (state.GetCurrent(trackIndex).animation.name)) {
					
					if(state.GetCurrent(trackIndex).next ==	 null)
					{
						AddCrowAnimationList();
					}
					else
					{
						AddCrowAnimationList(state.GetCurrent(trackIndex).next.animation.name);
					}
				}
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Needs `atlasInfo`, `tex` and `animationInfo` loaded by `SetInfo` first; builds the data
	/// asset, binds it, then starts a sequence.
	/// </summary>
	void InitData()
	{
		if( tempSpineBaseInfo!=null)
		{
			SkeletonDataAsset tempAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			tempAsset.atlasAssets = new AtlasAsset[1];
			tempAsset.atlasAssets[0] = GetAtlasAsset();
			tempAsset.skeletonJSON = animationInfo;		
			tempAsset.GetSkeletonData(true);
			
			tempSDA = tempAsset;
			SetData();
			// Auto-play begins only when the config lists SC animations.
			if(tempSpineBaseInfo.atlasInfoDic[nowAtlasName].animationSCList.Count > 0)
			{changeAnimationCrow();}
		}
	}
	
	/// <summary>
	/// Wraps the loaded texture in one new material using `spineShader`, giving a single-material
	/// atlas.
	/// </summary>
	AtlasAsset GetAtlasAsset()
	{
		Material tMaterial = new Material(spineShader);
		tMaterial.mainTexture = tex;
		AtlasAsset tempAS = ScriptableObject.CreateInstance<AtlasAsset>();
		tempAS.atlasFile = atlasInfo;
		tempAS.materials = new Material[1];
		tempAS.materials[0] = tMaterial;
		return tempAS ;
	}
	void SetData()
	{
		targetAnimation.skeletonDataAsset = tempSDA;
		targetAnimation.Initialize(true);
	}
	
	/// <summary>
	/// Empties all tracks so newly queued animations start at once instead of after old queued
	/// ones.
	/// </summary>
	void CleanAnimation()
	{
		if(targetAnimation!=null && targetAnimation.skeletonDataAsset !=null)
		{
			targetAnimation.state.ClearTracks();
			targetAnimation.ResetParent();
		}
	}
}
