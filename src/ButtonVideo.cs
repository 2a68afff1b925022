using UnityEngine;
using UnityEngine.UI;

public class ButtonVideo : MonoBehaviour {

	public Button b;
	public GameObject panelReward;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void show_video()
	{
	}

	public void eventEndVideo (){
	}

	/// <summary>
	/// Only reveals the reward panel, so panelReward must be assigned in the inspector.
	/// </summary>
	private void showReward()
	{
		
		panelReward.SetActive (true);

	}


	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
}
