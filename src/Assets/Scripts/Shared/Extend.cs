/*
 * Unity and NGUI helpers: they change one or both local coordinates of a Transform while keeping
 * the rest, or size a UITexture to its texture's pixel size.
 */
using UnityEngine;

/// <summary>
/// 扩展方法
/// </summary>
public static class Extend
{
    /// <summary>
    /// 设置本地坐标X
    /// </summary>
    public static void SetPositionX(this Transform t, float x)
    {
        // localPosition hands back a Vector3 copy, so the copy is edited and assigned back.
        // Writing to localPosition.x directly would not compile.
        Vector3 pos = t.localPosition;
        pos.x = x;
        t.localPosition = pos;
    }

    /// <summary>
    /// 设置本地坐标Y
    /// </summary>
    public static void SetPositionY(this Transform t, float y)
    {
        Vector3 pos = t.localPosition;
        pos.y = y;
        t.localPosition = pos;
    }

    /// <summary>
    /// 设置本地坐标X和Y
    /// </summary>
    public static void SetPositionXY(this Transform t, float x, float y)
    {
        Vector3 pos = t.localPosition;
        pos.x = x;
        pos.y = y;
        t.localPosition = pos;
    }

    /// <summary>
    /// 按图片原尺寸设置控件大小
    /// </summary>
    public static void SetPrefectPixel(this UITexture tex)
    {
        // Does nothing when the widget or its texture is missing, so it can be called before a
        // texture has loaded.
        if (tex == null || tex.mainTexture == null)
        {
            return;
        }
        tex.width = tex.mainTexture.width;
        tex.height = tex.mainTexture.height;
    }
}
