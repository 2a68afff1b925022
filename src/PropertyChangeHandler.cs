/*
 * Base component that on Awake caches the scene's ResourcesManager and the Text on its own object
 * for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertyChangeHandler : MonoBehaviour {

	#region Private Members
	protected ResourcesManager resourcesManager;
	protected Text resourceText;
	#endregion

	#region Unity Methods

	private void Awake () {
		resourcesManager = FindObjectOfType<ResourcesManager>();
		resourceText = GetComponent<Text>();
	}
	#endregion
}
