/*
 * Shows a randomly chosen sprite from characterPic on this object's Image at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomCharacterMM : MonoBehaviour {
	
	#region Public members
		public Sprite[] characterPic = new Sprite[0];
	#endregion

	#region Private members
		Image imageComp;
	#endregion
	
	#region Unity Methods
		void Start () {
			imageComp = GetComponent<Image>();
			// The integer Random.Range excludes its upper bound, so the index stays within the
			// array.
			imageComp.sprite = characterPic [Random.Range (0,characterPic.Length)];
		}
	#endregion
}
