using UnityEngine;

public class SetBaseUserHeadTexture : MonoBehaviour
{
    public UITexture tex;

    private string tempId = string.Empty;

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void SetInfo(UserBaseInfo temp)
    {
        // Skips the download when this user's head image was already requested. If tex is null,
        // nothing happens and the id is not stored.
        if (tex != null && tempId != temp.uuId)
        {
            tempId = temp.uuId;
            ToolScript.AddTextureToDownloadList(tex, temp.headUrl);
        }
    }
}
