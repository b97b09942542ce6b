/*
 * Window that on Start only registers its close method as the back action.
 */
using UnityEngine;

public class ProtocolWindowController : TipWindowParent
{
	private void Start()
	{
		CoroutineProvider.sInstance.tipBack = OnClickClose;
	}

	private void Update()
	{
	}
}
