/*
 * Handles store purchase callbacks. A completed purchase sets the purchased flag, saves it and
 * shows the purchased ads panel; a failed purchase is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseController : MonoBehaviour
{

    public void BuyComplete(Product product)
    {
        Debug.Log("BuyComplete");
        GetComponent<PlayerSettings>().purchased = 1;
        GetComponent<PlayerSettings>().Save();
        GetComponent<UIManager>().adsMenu[1].SetActive(true);
    }
    public void BuyFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("BuyFailed");
    }
}
