/*
 * Shows a shop item's purchase state through its Button and a BlockPanel overlay; the three public
 * setters pick the state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemStatus : MonoBehaviour {

	enum Status {
		locked,
		unableToBuy,
		open
	}

	public void SetAsLocked () {
		SetStatus(Status.locked);
	}

	public void SetAsUnableToBuy () {
		SetStatus(Status.unableToBuy);
	}

	public void SetAsOpen () {
		SetStatus(Status.open);
	}

	/// <summary>
	/// Children are looked up on every call, so the item needs a BlockPanel child holding a Lock
	/// child; when open, Lock is left untouched but hidden with its parent.
	/// </summary>
	void SetStatus (Status newStatus) {
		Button buyButton = GetComponent<Button>();
		Transform blocker = transform.FindChild("BlockPanel");
		Transform lockIcon = blocker.FindChild("Lock");

		switch (newStatus) {
			case Status.locked:
			buyButton.enabled = false;
			blocker.gameObject.SetActive(true);
			lockIcon.gameObject.SetActive(true);
			break;
			case Status.unableToBuy:
			buyButton.enabled = false;
			blocker.gameObject.SetActive(true);
			lockIcon.gameObject.SetActive(false);
			break;
			case Status.open:
			buyButton.enabled = true;
			blocker.gameObject.SetActive(false);
			break;
		}
	}
}
