/*
 * Forwards UI actions to TalnovoShop: buying the product in productID, or restoring earlier
 * purchases.
 */
using UnityEngine;

public class TalnovoIAPButton : MonoBehaviour
{
    [HideInInspector]
    public string productID;

    public void PurchaseProduct()
    {
        TalnovoShop.InitiatePurchase(productID);
    }

    public void RestoreProduct()
    {
        TalnovoShop.RestorePurchases();
    }
}
