/*
 * Wraps Unity IAP behind static methods that act on a single scene instance. Start records that
 * instance and registers each non-empty ID from TalnovoCatalog by product type. Unity IAP then
 * reports back through OnInitialized or OnInitializeFailed, which set or clear the controller that
 * later queries use. A purchase starts in InitiatePurchase, which shows the loading overlay; the
 * store then calls ProcessPurchase or OnPurchaseFailed, and both hide it again. Restoring is wired
 * only for Apple platforms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;


    public class TalnovoShop : MonoBehaviour, IStoreListener
    {
        private static TalnovoShop instance;

        /// <summary>
        /// Both stay null until OnInitialized runs, and IsInitialized needs both to be set.
        /// </summary>
        private IStoreController StoreController;
        private IExtensionProvider StoreExtensionProvider;

        private static Action<bool> lw;

        public List<RuntimePlatform> enabledPlatforms;



        public void Start()
        {
            // The instance is set in Start, not Awake, so static calls made before this runs
            // throw. This step also needs TalnovoCatalog.instance to have been set by its Awake.
            instance = this;
            InitializeShop();
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            StoreController = controller;
            StoreExtensionProvider = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up unsuccessful. Check InitializationFailureReason for more information
            StoreController = null;
            StoreExtensionProvider = null;
        }
        
        private bool IsInitialized()
        {
            return StoreController != null && StoreExtensionProvider != null;
        }

        private void InitializeShop()
        {
            if (IsInitialized())
            {
                return;
            }

            #region Build products global list.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (string s  in TalnovoCatalog.instance.NonConsumableItems)
            {
                // Blank entries left in the inspector lists register no product.
                if (s.Length > 0)
                {
                    builder.AddProduct(s, ProductType.NonConsumable);
                }
            }

            foreach (string s in TalnovoCatalog.instance.ConsumableItems)
            {
                if (s.Length > 0)
                {
                    builder.AddProduct(s, ProductType.Consumable);
                }
            }

            foreach (string s  in TalnovoCatalog.instance.Subscriptions)
            {
                if (s.Length > 0)
                {
                    builder.AddProduct(s, ProductType.Subscription);
                }
            }

            // Initialization finishes later; until OnInitialized runs, IsAssetForSale returns
            // false and GetProductData returns null.
            UnityPurchasing.Initialize(this, builder);
            #endregion
        }


        #region System - querying
        public static bool inAppPurchasesAvailabeOnThisPlatform()
        {
            // Compares the running platform with the inspector list; CanPurchase and
            // InitiatePurchase do not check this list.
            return instance.enabledPlatforms.Contains(Application.platform);
        }

        public static bool HasAssetBeenPurchased(string slug)
        {
            if (CurrentUser.currentUser != null)
            {
                if(CurrentUser.currentUser.iapProductIDs != null)
                {
                    return CurrentUser.currentUser.iapProductIDs.Contains(slug);
                }
            }
            return false;
        }

        /// <summary>
        /// Makes the same check as HasAssetBeenPurchased: it is true only when a current user
        /// exists with a non-null ID list that contains the given ID.
        /// </summary>
        public static bool IsAssetOnThisDevice(string productID)
        {
            if (CurrentUser.currentUser != null)
            {
                if(CurrentUser.currentUser.iapProductIDs != null)
                {
                    return CurrentUser.currentUser.iapProductIDs.Contains(productID);
                }
            }
            return false;
        }


        public static bool IsAssetForSale(string productID)
        {
            if ((instance.StoreController != null && instance.StoreController.products != null))
            {
                Product product = instance.StoreController.products.WithID(productID);

                return ((product != null) && product.availableToPurchase);
            }

            return false;
        }


        public static ProductMetadata GetProductData(string productID)
        {
            if ((instance.StoreController != null && instance.StoreController.products != null))
            {
                Product product = instance.StoreController.products.WithID(productID);

                return ((product != null) ? product.metadata : null);
            }

            return null;
        }


        public static bool CanPurchase(string productID)
        {
            // Example: the shop is initialized and the product is for sale, but its ID is already
            // in the user's list. Then flag is false, and only the header and the
            // already-on-device warning are logged. Each check runs again for the log lines.
            bool flag = instance.IsInitialized() && IsAssetForSale(productID) && !IsAssetOnThisDevice(productID);
            if (!flag)
            {
                Debug.LogWarning("IAP / Item cannot be purchased. Reason(s):");
                if (!instance.IsInitialized())
                {
                    Debug.LogWarning("IAP / xxx The shop is not initialized.");
                }

                if (!IsAssetForSale(productID))
                {
                    Debug.LogWarning("IAP / xxx The system said the item is not for sale.");
                }

                if (IsAssetOnThisDevice(productID))
                {
                    Debug.LogWarning("IAP / xxx The system said the item is already on the device.");
                }
            }

            return flag;
        }


        public static void InitiatePurchase(string productID)
        {
            if (CanPurchase(productID))
            {
                // The overlay stays up until ProcessPurchase or OnPurchaseFailed fades it out;
                // when CanPurchase is false, nothing is shown.
                Game.game.gui.assetInfoOverlay.loadingOverlay.FadeIn(1f);
                instance.StoreController.InitiatePurchase(productID);
            }
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason p)
        {
            Game.game.gui.assetInfoOverlay.loadingOverlay.FadeOut(0f);
            // Every failure reason gets the same generic alert; the specific reason is written
            // only to the log.
            Game.game.gui.alertOverlay.SetupForNotification().SetTitle("Oops!").SetMessage("Something went wrong, please try again.").FadeIn(1f);
            Debug.LogWarning("IAP / Purchase failed");
            Debug.LogWarning("IAP / " + p.ToString());
        }


        /// <summary>
        /// Unity IAP calls this for each completed purchase and, on Apple restores, for each
        /// restored transaction. The asset overlay switches to its already-purchased state before
        /// the user record is updated.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Game.game.gui.assetInfoOverlay.loadingOverlay.FadeOut(0f);
            Game.game.gui.assetInfoOverlay.ShowIAPAlreadyPurchased();
            Game.game.gui.assetInfoOverlay.HideIAPButtonPurchase();
            Game.game.gui.assetInfoOverlay.HideIAPButtonRestore();

            var product = e.purchasedProduct;
            CurrentUser.currentUser.OnItemPurchasedOrRestored(e.purchasedProduct);
            
            // Only UnityException is caught, so an inventory failure of that kind is logged and
            // the purchase is still completed.
            try
            {
                Game.game.gui.guiEditor.editorButtons.inventory.UpdateInventoryItemUponSuccessfulInAppPurchase(product.definition.id);
            }
            catch (UnityException)
            {
                Debug.LogError("IAP / Could not update inventory");
            }

            // Returning Complete tells Unity IAP the transaction is finished, so it is not
            // delivered again on a later launch.
            return PurchaseProcessingResult.Complete;
        }
        #endregion


        #region System - other APIs

        void RestoreAll_Apple()
        {
            // The callback's bool tells whether the restore query succeeded, not which items came
            // back; restored items arrive one at a time through ProcessPurchase.
            StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
            {
                if (result)
                {
                    Debug.Log("IAP / Apple IAP restoration query successful (please check that all items have been restored individually).");
                }
                else
                {
                    Game.game.gui.assetInfoOverlay.loadingOverlay.FadeOut(0f);
                    Game.game.gui.alertOverlay.SetupForNotification().SetTitle("Oops!").SetMessage("Something went wrong, please try again.");
                    Debug.LogWarning("IAP / failed to restore Apple IAP items.");
                }
                return;
            });
        }

        public static bool IsApple()
        {
            return (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS);
        }


        public static void RestorePurchases()
        {
            // On any non-Apple platform this call does nothing and shows no overlay.
            if (IsApple())
            {
                Game.game.gui.assetInfoOverlay.loadingOverlay.FadeIn(1f);
                instance.RestoreAll_Apple();
            }
        }
        #endregion
    }
