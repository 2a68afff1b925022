using UnityEngine;

public class ModifyStoryModeStage : MonoBehaviour {

	public int modifier;
	public bool onStart;
	// Use this for initialization
	void Start () {

		if(onStart)
		{
			modify() ; 
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void modify ()
	{
		// Adds modifier to the shared stage, so calling this twice adds it twice.
		Singleton<AnaliticsStoryMode>.Instance.modify (modifier); 
	}
}
