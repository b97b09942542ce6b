/*
 * Short image tip. SetInfo picks the sprite for the given tip type, and Start schedules
 * OnClickClose after 2 seconds. The back action can also close it sooner.
 */
using UnityEngine;

public class SingleTipWindowController : TipWindowParent
{
    public UISprite image;

    // Use this for initialization
    void Start()
    {
        // Invoke calls the method by its name, so renaming OnClickClose would stop the automatic
        // close.
        Invoke("OnClickClose", 2f);
        CoroutineProvider.sInstance.tipBack = OnClickClose;
    }   

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Maps each listed tip type to its sprite. An unlisted type leaves the current sprite in
    /// place. MakePixelPerfect then resizes the widget to the sprite's own size, since the images
    /// differ in size.
    /// </summary>
    public void SetInfo(TipImageType type)
    {
        switch (type)
        {
            case TipImageType.sendCardSuccess:
                image.spriteName = "npc_popup_01";
                break;
            case TipImageType.likeSuccess:
                image.spriteName = "npc_popup_02";
                break;
            case TipImageType.collectSuccess:
                image.spriteName = "npc_popup_03";
                break;
            case TipImageType.reportSuccess:
                image.spriteName = "npc_popup_04";
                break;
            case TipImageType.cleanSuccess:
                image.spriteName = "npc_popup_05";
                break;
            case TipImageType.error:
                image.spriteName = "npc_popup_06";
                break;
            case TipImageType.noMore:
                image.spriteName = "npc_popup_07";
                break;
            case TipImageType.replaySuccess:
                image.spriteName = "npc_popup_08";
                break;
            case TipImageType.cardByDelete:
                image.spriteName = "npc_popup_09";
                break;
            case TipImageType.shareSuccess:
                image.spriteName = "npc_popup_11";
                break;
            case TipImageType.floorByDelete:
                image.spriteName = "npc_popup_12";
                break;
            case TipImageType.saveSuccess:
                image.spriteName = "npc_popup_13";
                break;
            case TipImageType.copySuccess:
                image.spriteName = "npc_popup_14";
                break;
            default:
                break;
        }
        image.MakePixelPerfect();
    }
}
