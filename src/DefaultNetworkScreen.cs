/*
 * When the screen starts, shows this machine's IP and the configured network port in an optional
 * info text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultNetworkScreen : NetworkGameScreen
{
	public Text myInfoText;

	private void Start ()
	{
		if (myInfoText != null)
		{
			myInfoText.text = "IP: " + GetIp() + "\nPort: " + UFE.config.networkOptions.port;
		}
	}
		
	private void Update ()
	{	
		
	}
}
