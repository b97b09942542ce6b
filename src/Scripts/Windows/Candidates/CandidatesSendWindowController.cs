/*
 * Tip window that calls OnClickClose after two seconds or on back.
 */
using UnityEngine;

public class CandidatesSendWindowController : TipWindowParent {

	void  Start ()
	{
		Invoke("OnClickClose", 2);         
		CoroutineProvider.sInstance.tipBack = OnClickClose;
	}
	void  Update ()
	{
		
	}
}
