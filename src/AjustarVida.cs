using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Has no behaviour of its own, since Start and Update are empty.
/// </summary>
public class AjustarVida : MonoBehaviour
{
	// Use this for initialization

	public AjustarVida() {
	}
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
