/*
 * Each frame mirrors the parent Button's interactable flag onto this Image: opaque white when
 * interactable, half-transparent white when not, writing the color only when the alpha shows a
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyParentInteractable : MonoBehaviour {

	private Button parentButton;
	private Image image;

	private void Start () {
		parentButton = transform.parent.GetComponent<Button>();
		image = GetComponent<Image>();
	}

	private void Update () {
	
		if (parentButton.interactable) {
			if (image.color.a < 1) {
				image.color = Color.white;
			}
		}

		if (!parentButton.interactable) {
			if (image.color.a == 1) {
				image.color = new Color (1, 1, 1, 0.5f);
			}
		}
	}
}
