/*
 * Shows a text message by instantiating the message panel prefab as a child of this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskForPermissions : MonoBehaviour {
	
	public MessagePanel messagePanelPrefab;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void ShowMessagePanel(string message)
	{
		MessagePanel mp = Instantiate(messagePanelPrefab);
		mp.transform.SetParent(this.transform, false);
		mp.Message = message;
	}
}
