/*
 * Scene-persistent holder of the signed-in user's data, a notification count and the list of
 * purchased product IDs. The first instance to run Initialization becomes the static currentUser,
 * survives scene loads and loads purchases from PlayerPrefs; later instances return early.
 * OnItemPurchasedOrRestored extends the list and writes it back as one comma-separated PlayerPrefs
 * string, which HasItemBeenPurchasedByThisAccount then checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class CurrentUser : MonoBehaviour
{
    public static CurrentUser currentUser;
    public UserData currentUserData;
    public UserData currentUserDataLocalMirror;
    public UserData currentLocalUserData;
    private bool alreadyTriedToLogin;

    public int notifications;
    public bool isUpdatingRemoteCoins;
    public bool isUpdatingRemotePoinz;

    public enum PoinzType
    {
        None,
        Build,
        Play
    }


    /// <summary>
    /// Logged in means remote user data exists with a non-empty username. Local-only data does not
    /// count.
    /// </summary>
    public bool isUserLoggedIn
    {
        get { return currentUserData != null && !string.IsNullOrEmpty(currentUserData.username); }
    }


    public void Initialization()
    {
        if (currentUser != null) return;

        DontDestroyOnLoad(gameObject);
        currentUser = this;


        Temp_Load_IAP_in_PlayerPrefs();
    }

    public void SetAlreadyTriedToLogin(bool state = true)
    {
        alreadyTriedToLogin = state;
    }

    public bool GetAlreadyTriedToLogin()
    {
        return alreadyTriedToLogin;
    }


    #region Notifications

    //Overall notifications for App manager button
    public void AddNotification()
    {
        notifications++;
    }

    public void RemoveNotification()
    {
        // Clamped so that extra removals leave the count at zero rather than negative.
        notifications--;
        notifications = Mathf.Max(0, notifications);
    }

    #endregion

    #region LocalStorage

    public void StoreCurrentUserDataLocally()
    {
        // Remote user data takes precedence and goes to the mirror key. Local data is stored under
        // its own key only when there is no logged-in remote user. With neither username set,
        // nothing is written.
        if (currentUserData != null && !string.IsNullOrEmpty(currentUserData.username))
        {
            PlayerPrefs.SetString("LocalUserDataMirror", JsonUtility.ToJson(currentUserData));
        }
        else if (currentLocalUserData != null && !string.IsNullOrEmpty(currentLocalUserData.username))
        {
            PlayerPrefs.SetString("LocalUserData", JsonUtility.ToJson(currentLocalUserData));
        }
    }
    #endregion


    #region In App Purchases

    public List<string> iapProductIDs;

    private void Temp_Load_IAP_in_PlayerPrefs()
    {
        // Product IDs are kept as one comma-joined string under the purchases key, the reverse of
        // Temp_Save_IAP_in_PlayerPrefs.
        string loadedProductIds = PlayerPrefs.GetString("purchases");
        string[] productIdArray = loadedProductIds.Split(',');
        iapProductIDs = new List<string>(productIdArray);
    }

    private void Temp_Save_IAP_in_PlayerPrefs()
    {
        string productIDs = string.Join(",", iapProductIDs.ToArray());
        PlayerPrefs.SetString("purchases", productIDs);
    }

    public void OnItemPurchasedOrRestored(Product product)
    {
        // An ID not yet in the list is treated as a new purchase, appended and persisted. A known
        // ID only logs, so restores never add duplicate entries.
        if (!iapProductIDs.Contains(product.definition.id))
        {
            Debug.Log("IAP / Item was missing in account list, adding it now. This is probably a purchase.");
            iapProductIDs.Add(product.definition.id);
            OnItemAddedToTalnovoAccount(product.definition.id);
        }
        else
        {
            Debug.Log("IAP / Item was in account list. This is probably a restore");
        }
    }

    void OnItemAddedToTalnovoAccount(string productID)
    {
        Temp_Save_IAP_in_PlayerPrefs();
    }

    public bool HasItemBeenPurchasedByThisAccount(string productID)
    {
        return iapProductIDs.Contains(productID);
    }

    #endregion

}
