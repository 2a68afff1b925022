/*
 * Sets this shop item to open only when gold covers its price and energy is below maximum;
 * otherwise it is unable to buy. The state is rechecked on every gold, energy or max-energy
 * change.
 */
using UnityEngine;
using SIS;

public class EnergyShopItem : MonoBehaviour {

	void Start () {
        UpdateState(0);
        ResourcesManager.OnGoldChange += UpdateState;
        ResourcesManager.OnEnergyChange += UpdateState;
        ResourcesManager.OnMaxEnergyChange += UpdateState;
	}
	/// <summary>
	/// The argument is ignored, so Start passes 0. The price is the second virtualPrice entry of
	/// the item's IAP product.
	/// </summary>
	private void UpdateState(int newValue) {

        IAPItem _iapItem = GetComponent<IAPItem>();

        int _itemPrice = IAPManager.GetIAPObject(_iapItem.productId).virtualPrice[1].amount;

		if(ResourcesManager.Gold >= _itemPrice && ResourcesManager.Energy < ResourcesManager.MaxEnergy){
			GetComponent<ShopItemStatus>().SetAsOpen();
		}else{
			GetComponent<ShopItemStatus>().SetAsUnableToBuy();
		}
	}
    private void OnDestroy() {
        ResourcesManager.OnGoldChange -= UpdateState;
        ResourcesManager.OnEnergyChange -= UpdateState;
        ResourcesManager.OnMaxEnergyChange -= UpdateState;
    }
}
