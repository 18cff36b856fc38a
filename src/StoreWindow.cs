/*
 * Credits in-game cash for completed purchases while the window is enabled. It maps each purchased
 * ID to an amount through two parallel arrays and keeps the running total in PlayerPrefs under
 * CashPreferenceName.
 */
using UnityEngine.UI;
using AdvancedInAppPurchaseSystem;
using UnityEngine;

public class StoreWindow : MonoBehaviour
{
    public string[] itemIds;
    public int[] itemValues;
    public Text CashText;
    public string CashPreferenceName = "cash";
    /// <summary>
    /// Subscribing on enable and unsubscribing on disable means purchases that finish while the
    /// window is inactive are not credited here.
    /// </summary>
    private void OnEnable()
    {
        InAppManager.OnPurchaseSuccess += StoreItemsPurchase;
    }
    private void OnDisable()
    {
        InAppManager.OnPurchaseSuccess -= StoreItemsPurchase;
    }
    /// <summary>
    /// Only the first matching index counts. For example, with itemIds ["gems_small"], itemValues
    /// [100] and 50 cash stored, the total becomes 150 and is shown in CashText. An unknown ID
    /// changes nothing.
    /// </summary>
    public void StoreItemsPurchase(string itemname, string itemId)
    {
        for (int i = 0; i < itemIds.Length; i++)
        {
            if (itemId == itemIds[i])
            {
                PlayerPrefs.SetInt(CashPreferenceName, PlayerPrefs.GetInt(CashPreferenceName) + itemValues[i]);
                CashText.text = PlayerPrefs.GetInt(CashPreferenceName).ToString();
                return;
            }
        }
    }

}
