/// <summary>
/// Describes one asset bundle: its id, name and type, the names of its animation and texture
/// configs, and separate iOS and Android urls and MD5 values, plain and compressed.
/// </summary>
public class AssetbundleInfoClass
{
	public string id = string.Empty;

	public string name = string.Empty;

	public assetbundleType type;

	public string animationConfigName = string.Empty;

	public string textureConfigName = string.Empty;

	public string textureName = string.Empty;

	public string iosCompressMd5 = string.Empty;

	public string androidCompressMd5 = string.Empty;

	public string iosMd5 = string.Empty;

	public string androidMd5 = string.Empty;

	public string iosUrl = string.Empty;

	public string androidUrl = string.Empty;
}
