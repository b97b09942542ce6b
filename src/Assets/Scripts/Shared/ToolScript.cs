public static class ToolScript
{
    public delegate void LoadFinishDelegate(UITexture texture);
}
