/*
 * Join-game screen subclass whose only addition is an inspector-assigned connection status text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultJoinGameScreen : JoinGameScreen
{
	public Text connectionStatus;

	private void Start ()
	{
		
	}
		
	private void Update ()
	{
		
	}
}
