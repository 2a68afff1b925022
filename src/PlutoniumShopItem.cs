/*
 * Every frame, marks this shop item open only for a logged-in player who is not a guest, and
 * unable to buy otherwise.
 */
using UnityEngine;

public class PlutoniumShopItem : MonoBehaviour
{
    void Update()
    {
        if (Singleton<FenbeTec.IdentityServicesManager>.Instance.IsLoggedIn && !Singleton<FenbeTec.IdentityServicesManager>.Instance.IsGuest)
        {
            GetComponent<ShopItemStatus>().SetAsOpen();
        }
        else
        {
            GetComponent<ShopItemStatus>().SetAsUnableToBuy();
        }
    }
}
