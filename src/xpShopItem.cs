/*
 * Sets this item open or unable to buy by comparing Plutonium to its product's first virtual
 * price, rechecking on every Plutonium change.
 */
using UnityEngine;
using UnityEngine.UI;

public class xpShopItem : MonoBehaviour {

    void Start() {
        // The handler ignores its argument, so 0 only forces the first check.
        UpdateState(0);
        ResourcesManager.OnPlutoniumChange += UpdateState;
    }

    void UpdateState(int newValue) {
        SIS.IAPItem iap = GetComponent<SIS.IAPItem>();
        int curr_first_price = SIS.IAPManager.GetIAPObject(iap.productId).virtualPrice[0].amount;
        print("First price amount:" + curr_first_price);
        if (ResourcesManager.Plutonium >= curr_first_price)
        {
            GetComponent<ShopItemStatus>().SetAsOpen();
        }
        else
        {
            GetComponent<ShopItemStatus>().SetAsUnableToBuy();
        }
    }

    void OnDestroy() {
        // Unsubscribing stops the static event from calling this destroyed object.
        ResourcesManager.OnPlutoniumChange -= UpdateState;
    }
}
