/// <summary>
/// Holds string fields describing one asset bundle entry, each defaulting to an empty string rather
/// than null.
/// </summary>
public class AssetbundleXmlInfo
{
	public string id=string.Empty;

	public string name=string.Empty;

	public string path=string.Empty;

	public string md5=string.Empty;

	public string Decompressmd5=string.Empty;

	public string version=string.Empty;

	public string targetInfo=string.Empty;
}
