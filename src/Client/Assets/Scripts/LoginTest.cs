/*
 * Button handlers for a login test screen: three are empty, and TestURL opens any link found in
 * this label where UICamera last hit.
 */
using UnityEngine;

public class LoginTest : MonoBehaviour {
	public LoginTest()
	{
	}

	public void Login()
	{

	}
	
	public void ShareInfo()
	{

	}
	
	public void LoginFail()
	{
		
	}

	public void TestURL()
	{
		UILabel UI = this.GetComponent<UILabel>() as UILabel;

		if(UI != null)
		{
			string stringUrl = UI.GetUrlAtPosition(UICamera.lastHit.point);

			Debug.Log(stringUrl);
			if(!string.IsNullOrEmpty(stringUrl))
				ToolScript.OpenURL(stringUrl);
		}
	}
}
