/*
 * Builds a frame animation from an AssetBundle whose "config" JSON lists frames by name and
 * length. Each named frame found in the bundle is loaded as a Texture2D in list order. The frame
 * matching keyFrame becomes keyImage, and maxIndex ends as the count of loaded frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationHeadInfoClass
{
	public Texture2D keyImage;

	public List<Texture2D> imageList = new List<Texture2D>();

	public List<float> timeList = new List<float>();

	public int maxIndex;

	public AnimationHeadInfoClass(AssetBundle temp)
	{
		// A null bundle, or one without "config", leaves both lists empty and maxIndex at 0.
		if (temp != null && temp.Contains("config"))
		{
			string text = (temp.LoadAsset("config", typeof(TextAsset)) as TextAsset).text;
			Hashtable hashtable = MiniJSON.jsonDecode(text) as Hashtable;
			if (hashtable != null)
			{
				string text2 = string.Empty;
				if (Factory.OwnValue(hashtable, "keyFrame"))
				{
					text2 = Factory.GetInfo(hashtable, "keyFrame");
				}
				if (Factory.OwnValue(hashtable, "animation"))
				{
					ArrayList arrayList = hashtable["animation"] as ArrayList;
					int i = 0;
					int count = arrayList.Count;
					while (i < count)
					{
						Hashtable hashtable2 = arrayList[i] as Hashtable;
						if (Factory.OwnValue(hashtable2, "name"))
						{
							string info = Factory.GetInfo(hashtable2, "name");
							if (temp.Contains(info))
							{
								this.imageList.Add(temp.LoadAsset(info, typeof(Texture2D)) as Texture2D);
							}
							if (text2 == info)
							{
								this.keyImage = imageList[imageList.Count - 1];
							}
						}
						// A length is added only when present and a frame only when its name is
						// found, so timeList and imageList can differ in count.
						if (Factory.OwnValue(hashtable2, "length"))
						{
							this.timeList.Add(ToolScript.GetImageWOrHFloat(Factory.GetInfo(hashtable2, "length"), 0f));
						}
						i++;
					}
					this.maxIndex = this.imageList.Count;
				}
			}
		}
	}
}
