using UnityEngine;

public class AntialiasOnOff : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		QualitySettings.antiAliasing = 16;
	}
	
	/// <summary>
	/// Turns antialiasing fully off on destroy instead of restoring its earlier value.
	/// </summary>
	void OnDestroy () {
		QualitySettings.antiAliasing = 0;
	}
}
