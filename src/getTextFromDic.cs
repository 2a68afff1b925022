using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the Text on this object to the dictionary entry ID, in the chosen language.
/// </summary>
public class getTextFromDic : MonoBehaviour {

	public int ID;

	/// <summary>
	/// Awake, not Start, so scripts that change the text or ID afterwards keep their change.
	/// </summary>
	void Awake () {
		AplyText ();
	}

	public void AplyText () {
		GetComponent<Text> ().text = Multilenguaje.Instance.getTraduccion (ID);
	}
}
