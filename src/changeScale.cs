using UnityEngine;

/// <summary>
/// Cambia la scala del GameObject que lo tiene asociado a 0.
/// </summary>
public class changeScale : MonoBehaviour {

	void Awake()
	{
		// Object starts invisible at zero scale until something else resizes it.
		transform.localScale = Vector3.zero;
	}
}
