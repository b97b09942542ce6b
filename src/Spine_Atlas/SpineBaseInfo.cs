/*
 * Turns a parsed JSON Hashtable into one atlasInfo record per key of its "atlasInfo" sub-table,
 * stored in atlasInfoDic under that key. The constructor does all the work: for each entry it
 * reads the image, atlas and default animation names and copies seven string arrays into the
 * matching lists. Each field is filled only when Factory.OwnValue reports its key, so absent keys
 * leave the defaults (null names, empty string for animationName, empty lists).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//用来解析json
public class SpineBaseInfo {
	/*
	 * 所有资源信息
	 **/
	public class atlasInfo{
		public string imageName;		//图片名称
		public string atlasName;		//Atlas 名称
		/// <summary>
		/// Starts as an empty string rather than null, so it keeps that value when the "animation"
		/// key is absent; imageName and atlasName stay null in the same case.
		/// </summary>
		public string animationName = string.Empty;	//默认动作名
		public List<string> animationWeaponList = new List<string>();	//武器动画列表
		public List<string> animationStoryList = new List<string>();	//剧情动画列表
		public List<string> animationClothList = new List<string>();	//外衣动画列表
		public List<string> animationNormalList = new List<string>();	//普通动作列表
		public List<string> animationSCList = new List<string>();		//单挑后等带机内容
		public List<string> animationSIList = new List<string>();		//单挑攻防内容
		public List<string> animationSSList = new List<string>();		//单挑出场内容
	}
	/// <summary>
	/// Keyed by the entry keys of the "atlasInfo" table; the constructor fills it once and nothing
	/// in this class removes entries.
	/// </summary>
	public Dictionary<string,atlasInfo> atlasInfoDic = new Dictionary<string,atlasInfo>();
	/// <summary>
	/// If infoTable has no "atlasInfo" entry the dictionary stays empty and no error is raised.
	/// </summary>
	public SpineBaseInfo(Hashtable infoTable){
		if(Factory.OwnValue(infoTable,"atlasInfo")){
			Hashtable atlasInfoTable = infoTable["atlasInfo"] as Hashtable;
			// The loop variable is typed string, so every key of the sub-table must be a string or
			// the foreach throws InvalidCastException.
			foreach(string uuid in atlasInfoTable.Keys){
				// Each value must itself be a Hashtable; the as-cast yields null for any other
				// type.
				Hashtable item = atlasInfoTable[uuid] as Hashtable;
				atlasInfo newAtlasInfo = new atlasInfo();
				if(Factory.OwnValue(item,"image")){
					newAtlasInfo.imageName = Factory.GetInfo(item,"image");
				}
				if(Factory.OwnValue(item,"atlas")){
					newAtlasInfo.atlasName = Factory.GetInfo(item,"atlas");
				}
				if(Factory.OwnValue(item,"animation")){
					newAtlasInfo.animationName = Factory.GetInfo(item,"animation");
				}
				if(Factory.OwnValue(item,"animationNormal")){
					// The value must be an ArrayList (as produced by the JSON parser); each
					// element is stored through ToString, so numbers in the array become their
					// text form.
					ArrayList animationNormalTable = item["animationNormal"] as ArrayList;
					newAtlasInfo.animationNormalList.Clear();
					for(int i=0,max_i = animationNormalTable.Count;i<max_i;i++){
						newAtlasInfo.animationNormalList.Add(animationNormalTable[i].ToString());
					}
				}
				if(Factory.OwnValue(item,"animationStory")){
					ArrayList animationStoryTable = item["animationStory"] as ArrayList;
					newAtlasInfo.animationStoryList.Clear();
					for(int i=0,max_i = animationStoryTable.Count;i<max_i;i++){
						newAtlasInfo.animationStoryList.Add(animationStoryTable[i].ToString());
					}
				}
				if(Factory.OwnValue(item,"animationWeapon")){
					ArrayList animationWeaponTable = item["animationWeapon"] as ArrayList;
					newAtlasInfo.animationWeaponList.Clear();
					for(int i=0,max_i = animationWeaponTable.Count;i<max_i;i++){
						newAtlasInfo.animationWeaponList.Add(animationWeaponTable[i].ToString());
					}
				}
				if(Factory.OwnValue(item,"animationCloth")){
					ArrayList animationClothTable = item["animationCloth"] as ArrayList;
					newAtlasInfo.animationClothList.Clear();
					for(int i=0,max_i = animationClothTable.Count;i<max_i;i++){
						newAtlasInfo.animationClothList.Add(animationClothTable[i].ToString());
					}
				}
				if(Factory.OwnValue(item,"animationSC")){
					ArrayList animationSCTable = item["animationSC"] as ArrayList;
					newAtlasInfo.animationSCList.Clear();
					for(int i=0,max_i = animationSCTable.Count;i<max_i;i++){
						newAtlasInfo.animationSCList.Add(animationSCTable[i].ToString());
					}
				}
				if(Factory.OwnValue(item,"animationSI")){
					ArrayList animationSITable = item["animationSI"] as ArrayList;
					newAtlasInfo.animationSIList.Clear();
					for(int i=0,max_i = animationSITable.Count;i<max_i;i++){
						newAtlasInfo.animationSIList.Add(animationSITable[i].ToString());
					}
				}
				if(Factory.OwnValue(item,"animationSS")){
					ArrayList animationSSTable = item["animationSS"] as ArrayList;
					newAtlasInfo.animationSSList.Clear();
					for(int i=0,max_i = animationSSTable.Count;i<max_i;i++){
						newAtlasInfo.animationSSList.Add(animationSSTable[i].ToString());
					}
				}
				// Keys come from a single Hashtable and so are distinct, which keeps Add from
				// throwing during one construction.
				atlasInfoDic.Add(uuid,newAtlasInfo);
			}
		}
	}
}
