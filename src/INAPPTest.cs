/*
 * Logs a fixed line for each in-app purchase callback method, so a developer can see which
 * callbacks fire. Nothing else happens, and Start is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using AdvancedInAppPurchaseSystem;
public class INAPPTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// These methods take no arguments, so no product or error details reach the log.
    /// </summary>
    public void onInitialized()
    {
        Debug.Log("IAP onInitialized");
    }

    public void onProductRequestSuccess()
    {
        Debug.Log("IAP onProductRequestSuccess");
    }

    public void onProductRequestFailure()
    {
        Debug.Log("IAP onProductRequestFailure");
    }

    public void onSuccess()
    {
        Debug.Log("IAP onSuccess");
    }

    public void onFailure()
    {
        Debug.Log("IAP onFailure");
    }

    public void onCanceled()
    {
        Debug.Log("IAP onCanceled");
    }

    public void onRestored()
    {
        Debug.Log("IAP onRestored");
    }

    public void onRestoreComplete()
    {
        Debug.Log("IAP onRestoreComplete");
    }
}
