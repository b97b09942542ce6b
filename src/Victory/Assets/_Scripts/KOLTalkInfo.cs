/*
 * Holds a UserBaseInfo passed to SetbaseInfo and hands it back from GetBaseInfo, which returns
 * null until one is set.
 */
using UnityEngine;

public class KOLTalkInfo : MonoBehaviour
{
    private UserBaseInfo mbaseInfo;
    
    // Use this for initialization
    void Start()
    {
    
    }

    public void SetbaseInfo(UserBaseInfo info)
    {
        mbaseInfo = info;
    }

    public UserBaseInfo GetBaseInfo()
    {
        if(mbaseInfo != null)
        {
            return mbaseInfo;
        }
        return null;
    }
}
