/*
 * Exposes the most recently awakened instance statically so other code can overwrite its UILabel's
 * text.
 */
using UnityEngine;

public class LogLabel : MonoBehaviour {
	public static LogLabel Instance;
	private UILabel label;
	void Awake () {
		Instance = this;
		label = this.gameObject.GetComponent<UILabel>();
	} 
	
	public void SetLabel(string logstr)
	{
		label.text = logstr;
	}
}
