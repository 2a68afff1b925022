/*
 * Log appends a line with a minute:second:millisecond stamp and the message to the text object
 * named "Debug Messages Text", and does nothing if that object is absent; Clear empties that text.
 */
using UnityEngine;
using UnityEngine.UI;

public static class DebugPanel {

	public static void Log(string message) {
		GameObject panel = GameObject.Find("Debug Messages Text");

		if (panel != null) 
		{
			Text panelText = GameObject.Find("Debug Messages Text").GetComponent<Text>();
			panelText.text += '\n' + System.DateTime.Now.Minute.ToString() + ":" + 
				System.DateTime.Now.Second.ToString() + ":" + 
				System.DateTime.Now.Millisecond.ToString() + ": "
				+ message;
		}
	}

	public static void Clear() {
		Text panelText = GameObject.Find("Debug Messages Text").GetComponent<Text>();
		panelText.text = string.Empty;
	}
}
