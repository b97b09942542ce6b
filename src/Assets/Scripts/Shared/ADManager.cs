/*
 * Loads advertisement entries from a JSON config into two lists, card ads and story ads, and hands
 * them out either picked at random or looked up by id. Card ads are also turned into ready-made
 * card samples or reply floors for display. The JSON comes from the file at the configured path,
 * or from the bundled config/adInfo resource when that read gives nothing. One instance is created
 * lazily, and LoadConfigInfo must run before any getter, because the pickers index straight into
 * the lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 广告管理器
/// </summary>
public class ADManager
{
    private static ADManager instance = null;
    /// <summary>
    /// Created on first read; every later read returns the same object.
    /// </summary>
    public static ADManager sInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ADManager();
            }
            return instance;
        }
    }
    List<ADInfo> cardADArray = new List<ADInfo>();
    List<ADInfo> storyADArray = new List<ADInfo>();

    /// <summary>
    /// Always returns true, so a malformed document is not reported through the result.
    /// </summary>
    public bool LoadConfigInfo()
    {
        string data = ToolScript.ReadText(AllTempData.sInstance.adConfigPath);
        if (string.IsNullOrEmpty(data))
        {
            data = (Resources.Load("config/adInfo") as TextAsset).text;
        }
        LoadInfoToData(data);
        return true;
    }

    void LoadInfoToData(string info)
    {
        // Clearing first makes a second load replace the lists instead of adding to them.
        cardADArray.Clear();
        storyADArray.Clear();
        Hashtable json = MiniJSON.jsonDecode(info) as Hashtable;
        ArrayList aArray = json["card"] as ArrayList;
        for (int i = 0, max = aArray.Count; i < max; i++)
        {
            // Card entries are built with "0" as the second argument and story entries with "1".
            cardADArray.Add(new ADInfo(aArray[i] as Hashtable, "0"));
        }
        aArray = json["story"] as ArrayList;
        for (int i = 0, max = aArray.Count; i < max; i++)
        {
            storyADArray.Add(new ADInfo(aArray[i] as Hashtable, "1"));
        }
    }

    /// <summary>
    /// Random ad, sample id "0". GetCardWithId keeps the ad random but stamps the given id on the
    /// sample. GetCard(id) does the reverse: it looks the ad up by id, and the sample id stays "0".
    /// </summary>
    public CardSampleInfoClass GetCard()
    {
        ADInfo ad = GetCardAD();
        return GetCardSampleAD(ad);
    }

    public CardSampleInfoClass GetCardWithId(string id)
    {
        ADInfo ad = GetCardAD();
        return GetCardSampleAD(ad, id);
    }

    public CardSampleInfoClass GetCard(string id)
    {
        ADInfo ad = GetCardAD(id);
        return GetCardSampleAD(ad);
    }

    /// <summary>
    /// The height is computed only after the other fields are set, and the filled sample is passed
    /// in.
    /// </summary>
    CardSampleInfoClass GetCardSampleAD(ADInfo ad, string id = "0")
    {
        CardSampleInfoClass sample = new CardSampleInfoClass();
        sample.isAD = true;
        sample.type = CardType.ad;
        sample.id = id;
        sample.userHead = ad.head;
        sample.userName = ad.name;
        sample.text = ad.text;
        sample.userKind = ad.kind;
        sample.adOpenUrl = ad.adOpenUrl;
        sample.imageList.Add(ad.imageUrl);
        sample.WidgetSize = Factory.GetADCellHeigth(sample);
        return sample;
    }

    public ReplyInfoClass GetFloor()
    {
        ADInfo ad = GetCardAD();
        return GetFloorAD(ad);
    }

    /// <summary>
    /// A null or empty id gives a random ad; any other id is looked up, falling back to random.
    /// </summary>
    public ReplyInfoClass GetFloor(string id)
    {
        ADInfo adAD = null;
        if (string.IsNullOrEmpty(id))
        {
            adAD = GetCardAD();
        }
        else
        {
            adAD = GetCardAD(id);
        }
        return GetFloorAD(adAD);
    }

    /// <summary>
    /// The id, floor number "4", image size 560x274 and release time are fixed here, not taken from
    /// the ad. The text is wrapped in colour tags only after WidgetSize has been computed, so the
    /// height was measured on the plain text.
    /// </summary>
    ReplyInfoClass GetFloorAD(ADInfo ad, string id = "0")
    {
        ReplyInfoClass Floor = new ReplyInfoClass();
        Floor.isAD = true;
        Floor.isSender = false;
        Floor.id = "-1";
        Floor.userId = "0";
        Floor.userHead = ad.head;
        Floor.userHeadVersion = "0";
        Floor.userName = ad.name;
        Floor.text = ad.text;
        Floor.userKind = ad.kind;
        Floor.adOpenUrl = ad.adOpenUrl;
        Floor.floornumber = "4";
        Floor.releaseTime = System.DateTime.Now;
        Floor.imageList.Add(ad.imageUrl);
        Floor.wList.Add(560);
        Floor.hList.Add(274);
        Floor.WidgetSize = Factory.GetADCellHeigth(Floor);
        Floor.text = "[1e1e1e]" + ad.text + "[-]";
        return Floor;
    }

    public ADInfo GetCellInfo()
    {
        return GetStoryAD();
    }

    public ADInfo GetCellInfo(string id)
    {
        return GetStoryAD(id);
    }


    /// <summary>
    /// Random.Range with ints excludes the maximum, so the index runs from 0 to Count-1; the list
    /// must not be empty.
    /// </summary>
    ADInfo GetCardAD()
    {
        int index = Random.Range(0, cardADArray.Count);
        return cardADArray[index];
    }

    /// <summary>
    /// Linear search; the first entry with an equal id wins. An id that matches nothing, for
    /// example "7" when no entry has it, returns a random card ad instead of null.
    /// </summary>
    ADInfo GetCardAD(string id)
    {
        ADInfo tid = null;
        for (int i = 0, max = cardADArray.Count; i < max; i++)
        {
            if (cardADArray[i].id == id)
            {
                tid = cardADArray[i];
                break;
            }
        }
        if (tid == null)
        {
            tid = GetCardAD();
        }
        return tid;
    }

    ADInfo GetStoryAD()
    {
        int index = Random.Range(0, storyADArray.Count);
        return storyADArray[index];
    }

    /// <summary>
    /// Same lookup-with-random-fallback rule as the card version, applied to story ads.
    /// </summary>
    ADInfo GetStoryAD(string id)
    {
        ADInfo tid = null;
        for (int i = 0, max = storyADArray.Count; i < max; i++)
        {
            if (storyADArray[i].id == id)
            {
                tid = storyADArray[i];
                break;
            }
        }
        if (tid == null)
        {
            tid = GetStoryAD();
        }
        return tid;
    }


}
