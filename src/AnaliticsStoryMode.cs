/*
 * Tracks the story-mode stage in a singleton and reports each won or lost round as a screen hit
 * labelled with the current stage. Other scripts can shift the stage, which also retunes UFE's AI
 * input frequency.
 */
using UnityEngine;

public class AnaliticsStoryMode : Singleton<AnaliticsStoryMode> {
	public int stage;
	// Use this for initialization
	void Start () {
	
	}

	public void SendWin()
	{
		Analytics.gua.sendAppScreenHit("Round WON "+stage);
		print ("round won " + stage);
	}

	public void SendLost()
	{
		Analytics.gua.sendAppScreenHit("Round LOST "+stage);
		print ("round lost " + stage);
	}

	/// <summary>
	/// Método que se encarga de modificar el stage y la IA del juego.
	/// </summary>
	/// <param name="n">N.</param>
	public void modify(int n)
	{
		// The change is relative: a stage of 3 plus modify(2) gives 5, which sets inputFrequency
		// to 0.15. Each stage from 1 to 10 lowers the frequency by 0.025.
		stage += n;

		switch (stage) {

		case 1:
			UFE.config.aiOptions.inputFrequency = 0.25f;	
			break;

		case 2:
			UFE.config.aiOptions.inputFrequency = 0.225f;
			break;

		case 3:
			UFE.config.aiOptions.inputFrequency = 0.2f;
			break;
		case 4: 
			UFE.config.aiOptions.inputFrequency = 0.175f;
			break;
		case 5: 
			UFE.config.aiOptions.inputFrequency = 0.15f;
			break;
		case 6:
			UFE.config.aiOptions.inputFrequency = 0.125f;
			break;
		case 7: 
			UFE.config.aiOptions.inputFrequency = 0.1f;
			break;
		case 8:
			UFE.config.aiOptions.inputFrequency = 0.075f;
			break;
		case 9: 
			UFE.config.aiOptions.inputFrequency = 0.05f;
			break;
		case 10:
			UFE.config.aiOptions.inputFrequency = 0.025f;
			break;
		// Stage 0, negative stages and any stage above 10 all set the frequency to 0.
		default:
			UFE.config.aiOptions.inputFrequency = 0;
			break;
		}

	}
}
