/*
 * In-app purchase handler built on Unity IAP. It registers five non-consumable product IDs once,
 * keeps the store controller in static fields, and maps the Unlock enum to those IDs for price,
 * description and purchase calls. Results come back through the IStoreListener callbacks.
 * ProcessPurchase unlocks tales, removes ads or grants everything, refreshes the stage and store
 * menus and hides the processing popup. The failure paths hide that popup after a one-second
 * delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour, UnityEngine.Purchasing.IStoreListener
    {
        /// <summary>
        /// Static and set only in OnInitialized, so they are shared by every StoreManager; a later
        /// instance finds them set and Start skips initialising.
        /// </summary>
        private static UnityEngine.Purchasing.IStoreController m_StoreController;         
        private static UnityEngine.Purchasing.IExtensionProvider m_StoreExtensionProvider; 

        
        /// <summary>
        /// Store product IDs. ProcessPurchase compares them ordinally, so case and spelling must
        /// match the purchased product's ID exactly.
        /// </summary>
        public static string removeAds = "disable.ads";
        public static string godMode = "god.mode";
        public static string unlockStory1 = "unlock.wild_west";
        public static string unlockStory2 = "unlock.pirates";
        public static string unlockStory3 = "unlock.snow_party";
        
        public static StoreManager instance;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    
        void Start()
        {
            // Initialisation starts only when no controller is stored yet.
            if (m_StoreController == null)
            { 
                InitializePurchasing(); 
            }
        }
        
        public void InitializePurchasing() 
        {
            // Returns early once OnInitialized has stored both the controller and the extension
            // provider.
            if (IsInitialized())
            {
                return;
            }
        
            // The standard purchasing module is the store backend. All five products are
            // non-consumable, so each is owned once rather than bought repeatedly.
            var builder = UnityEngine.Purchasing.ConfigurationBuilder.Instance(UnityEngine.Purchasing.StandardPurchasingModule.Instance());
            
            builder.AddProduct(unlockStory1, UnityEngine.Purchasing.ProductType.NonConsumable);
            builder.AddProduct(unlockStory2, UnityEngine.Purchasing.ProductType.NonConsumable);
            builder.AddProduct(unlockStory3, UnityEngine.Purchasing.ProductType.NonConsumable);
            builder.AddProduct(removeAds, UnityEngine.Purchasing.ProductType.NonConsumable);
            builder.AddProduct(godMode, UnityEngine.Purchasing.ProductType.NonConsumable);
           
            // Initialisation is asynchronous: the result arrives through OnInitialized or
            // OnInitializeFailed on this object.
            UnityEngine.Purchasing.UnityPurchasing.Initialize(this, builder);
        }
        

        /// <summary>
        /// The enum order differs from the ID numbering: pirates maps to unlockStory2 and
        /// snow_party to unlockStory3.
        /// </summary>
        public enum Unlock { wild_west, snow_party, pirates, no_ads, god_mode }


        /// <summary>
        /// Requires a stored controller, because the lookup dereferences m_StoreController
        /// directly. Returns the store's localized price text, or an empty string for a value
        /// outside the five enum members.
        /// </summary>
        public string GetPrice(Unlock item)
        {
            UnityEngine.Purchasing.Product product;
            string localizedPriceString = string.Empty;
            string currencyString = string.Empty;

            if (item == Unlock.wild_west)
            {
                product = m_StoreController.products.WithID(unlockStory1);
                localizedPriceString = product.metadata.localizedPriceString;
                currencyString = product.metadata.isoCurrencyCode;
            }
            else if (item == Unlock.pirates)
            {
                product = m_StoreController.products.WithID(unlockStory2);
                localizedPriceString = product.metadata.localizedPriceString;
                currencyString = product.metadata.isoCurrencyCode;
            }
            else if (item == Unlock.snow_party)
            {
                product = m_StoreController.products.WithID(unlockStory3);
                localizedPriceString = product.metadata.localizedPriceString;
                currencyString = product.metadata.isoCurrencyCode;
            }
            else if (item == Unlock.no_ads)
            {
                product = m_StoreController.products.WithID(removeAds);
                localizedPriceString = product.metadata.localizedPriceString;
                currencyString = product.metadata.isoCurrencyCode;

            }
            else if (item == Unlock.god_mode)
            {
                product = m_StoreController.products.WithID(godMode);
                localizedPriceString = product.metadata.localizedPriceString;
                currencyString = product.metadata.isoCurrencyCode;

            }


            return localizedPriceString;

        }

        /// <summary>
        /// Uses the same lookup as GetPrice, with the same need for an initialised controller, but
        /// returns the localized description.
        /// </summary>
        public string GetDescription(Unlock item)
        {

            UnityEngine.Purchasing.Product product;
            string strDescription = string.Empty;

            if (item == Unlock.wild_west)
            {
                product = m_StoreController.products.WithID(unlockStory1);
                strDescription = product.metadata.localizedDescription;
            }
            else if (item == Unlock.pirates)
            {
                product = m_StoreController.products.WithID(unlockStory2);
                strDescription = product.metadata.localizedDescription;
            }
            else if (item == Unlock.snow_party)
            {
                product = m_StoreController.products.WithID(unlockStory3);
                strDescription = product.metadata.localizedDescription;
            }
            else if (item == Unlock.no_ads)
            {
                product = m_StoreController.products.WithID(removeAds);
                strDescription = product.metadata.localizedDescription;

            }
            else if (item == Unlock.god_mode)
            {
                product = m_StoreController.products.WithID(godMode);
                strDescription = product.metadata.localizedDescription;

            }


            return strDescription;

        }


        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
        

        /// <summary>
        /// Each enum value selects one product ID; the purchase itself is started in BuyProductID.
        /// </summary>
        public void BuyNonConsumable(Unlock item)
        {

            if (item == Unlock.wild_west)
            {
                BuyProductID(unlockStory1);
            }
            else if (item == Unlock.pirates)
            {
                BuyProductID(unlockStory2);
            }
            else if (item == Unlock.snow_party)
            {
                BuyProductID(unlockStory3);
            }
            else if (item == Unlock.no_ads)
            {
                BuyProductID(removeAds);
            }
            else if (item == Unlock.god_mode)
            {
                BuyProductID(godMode);
            }

        }

        void BuyProductID(string productId)
            {
                
                if (IsInitialized())
                {
                    UnityEngine.Purchasing.Product product = m_StoreController.products.WithID(productId);
                
                    // A product missing from the catalogue or not available to buy is not
                    // purchased; instead, the processing popup is hidden after one second.
                    if (product != null && product.availableToPurchase)
                    {
                        
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        
                        // The outcome is delivered later to ProcessPurchase or OnPurchaseFailed.
                        m_StoreController.InitiatePurchase(product);
                    }
                    else
                    {
                        StartCoroutine(HideProgressShutter());
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                else
                {
                    StartCoroutine(HideProgressShutter());
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }

         public void RestorePurchases()
         {

         }
            
        /// <summary>
        /// Waits one scaled second before hiding the processing popup.
        /// </summary>
        IEnumerator HideProgressShutter()
        {
            yield return new WaitForSeconds(1f);
            MenuManager.instance.processingMenu.Hide();

        }

    //
    // --- IStoreListener
    //
    public void OnInitialized(UnityEngine.Purchasing.IStoreController controller, UnityEngine.Purchasing.IExtensionProvider extensions)
    {
        Debug.Log("Purchasing OnInitialized: PASS");
        // Storing both makes IsInitialized true, so purchases and price lookups can proceed.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        
    }


    public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason error)
    {
        // On failure both fields stay null, so IsInitialized stays false and every buy reports
        // that the store is not initialised.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs args)
    {

        // The ordinal comparison is exact and case-sensitive.
        if (string.Equals(args.purchasedProduct.definition.id, unlockStory1, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // unlockStory1 to unlockStory3 set tales 2 to 4. Each then rebuilds the stage cards so
            // the unlock shows, and closes the unblock and processing popups.
            Progress.SetTale(2);
            ((StageMenu)MenuManager.instance.stageMenu).InitStages();
            MenuManager.instance.unblockTaleMenu.Hide();
            MenuManager.instance.processingMenu.Hide();
        }
        
      else if (string.Equals(args.purchasedProduct.definition.id, unlockStory2, System.StringComparison.Ordinal))
      {
          Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
          Progress.SetTale(3);
          ((StageMenu)MenuManager.instance.stageMenu).InitStages();
          MenuManager.instance.unblockTaleMenu.Hide();
          MenuManager.instance.processingMenu.Hide();
      }
      
      else if (string.Equals(args.purchasedProduct.definition.id, unlockStory3, System.StringComparison.Ordinal))
      {
          Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
          Progress.SetTale(4);
          ((StageMenu)MenuManager.instance.stageMenu).InitStages();
          MenuManager.instance.unblockTaleMenu.Hide();
          MenuManager.instance.processingMenu.Hide();
      }
      
        else if (string.Equals(args.purchasedProduct.definition.id, removeAds, System.StringComparison.Ordinal))
      {
          Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
          // The guard skips the write and the store refresh when ads are already off; the
          // processing popup is still hidden.
          if (Progress.Ads != 1)
          {
              Progress.Ads = 1;
              ((StoreMenu) MenuManager.instance.storeMenu).ManualUpdate();

          }
          MenuManager.instance.processingMenu.Hide();
      }
      
      else if (string.Equals(args.purchasedProduct.definition.id, godMode, System.StringComparison.Ordinal))
      {
          Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
          if (Progress.God != 1)
          {
              // God mode sets the god flag, unlocks tales 1 to 5, removes ads and refreshes both
              // the stage and store menus, all only on its first delivery.
              Progress.God = 1;
              Progress.SetTale(1);
              Progress.SetTale(2);
              Progress.SetTale(3);
              Progress.SetTale(4);
              Progress.SetTale(5);
              Progress.Ads = 1;
              ((StageMenu)MenuManager.instance.stageMenu).InitStages();
              ((StoreMenu) MenuManager.instance.storeMenu).ManualUpdate();

          }
          MenuManager.instance.processingMenu.Hide();
      }
      
      else 
      {
          // An unknown ID only logs and hides the popup after the one-second delay.
          StartCoroutine(HideProgressShutter());
          Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
      }
        // Every branch, including an unknown ID, reports Complete, so Unity IAP treats the
        // transaction as finished.
        return UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
    }



        public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason failureReason)
        {

                // Hides the processing popup after one second and logs the store-specific ID
                // together with the failure reason.
                StartCoroutine(HideProgressShutter());
                Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        }
    }
