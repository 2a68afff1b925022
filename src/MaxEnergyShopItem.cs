/*
 * Sets the shop status of a max-energy item whenever max energy or plutonium changes. Tier one
 * opens when plutonium covers its first virtual price and otherwise cannot be bought. Tier two
 * stays locked until tier one is purchased, then follows the same price rule. Other product ids
 * leave the status as it is.
 */
using UnityEngine;

using SIS;

public class MaxEnergyShopItem : MonoBehaviour
{
   void Start()
   {
		// Called once directly so the status is correct before any change event fires. The
		// argument is ignored.
		UpdateState(0);
		ResourcesManager.OnMaxEnergyChange += UpdateState;
		ResourcesManager.OnPlutoniumChange += UpdateState;
   }
						
	private void UpdateState(int newValue)
	{
		IAPItem iapItem = GetComponent<IAPItem>();
		int price = IAPManager.GetIAPObject(iapItem.productId).virtualPrice[0].amount;

		if(iapItem.productId == "max_energy_1")
		{
			if(ResourcesManager.Plutonium >= price)
			{
				GetComponent<ShopItemStatus>().SetAsOpen();
			}
			else 
			{
				GetComponent<ShopItemStatus>().SetAsUnableToBuy();
			}
		}
		else if(iapItem.productId == "max_energy_2")
		{
			if(DBManager.isPurchased("max_energy_1"))
			{
				if(ResourcesManager.Plutonium >= price)
				{
					GetComponent<ShopItemStatus>().SetAsOpen();
				}
				else 
				{
					GetComponent<ShopItemStatus>().SetAsUnableToBuy();
				}			
			}
			else
			{
				GetComponent<ShopItemStatus>().SetAsLocked();
			}
		}			
	}

    void OnDestroy()
    {
        ResourcesManager.OnMaxEnergyChange -= UpdateState;
		ResourcesManager.OnPlutoniumChange -= UpdateState;
    }
}
