/*
 * Sets up Unity IAP with the game's product list and turns each completed purchase into in-game
 * rewards. Awake registers the product ids and calls UnityPurchasing.Initialize, which answers
 * through OnInitialized or OnInitializeFailed. OnInitialized stores the controller and extension
 * provider in static fields, so the static BuyProductID and RestorePurchases work from any screen.
 * Until that has happened, both only log and return. Each purchase the store reports reaches
 * ProcessPurchase, which matches the product id against the gem, VIP, pet and set ids and hands
 * the reward to GameManager or the wired screen components.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app store. It sits in the "Menu" scene with the shop's VIP, pet and set screens wired, and
/// initializes the store in Awake. Only a paid purchase grants anything.
/// </summary>
public class InappController : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Static so the static entry points can reach it without an instance; it stays null until
    /// OnInitialized runs, which is what BuyProductID and RestorePurchases test.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string _70gem = "com.game.gem70";
    public static string _400gem = "com.game.gem400";
    public static string _1000gem = "com.game.gem1000";
    public static string _2200gem = "com.game.gem2200";
    public static string _5000gem = "com.game.gem5000";
    public static string _pet = "com.game.pet";
    public static string _vip = "com.game.vip";
    public static string _set1 = "com.game.set1";
    public static string _set2 = "com.game.set2";
    public static string _set3 = "com.game.set3";
    public static string _set4 = "com.game.set4";
    public static string _set5 = "com.game.set5";
    public static string _set6 = "com.game.set6";
    public static string _set7 = "com.game.set7";
    public static string _set8 = "com.game.set8";
    public static string _set9 = "com.game.set9";
    public static string _set10 = "com.game.set10";

    private static string[] gemPacks = { _70gem, _400gem, _1000gem, _2200gem, _5000gem };
    /// <summary>
    /// Read in parallel with gemPacks by index, so the two arrays must keep the same length and
    /// order: index 2 pairs "com.game.gem1000" with 1000 gems.
    /// </summary>
    private static int[] gemsOfPack = { 70, 400, 1000, 2200, 5000 };
    /// <summary>
    /// ProcessPurchase treats sets[k - 1] as set k, so the first entry is set 1.
    /// </summary>
    private static string[] sets = { _set1, _set2, _set3, _set4, _set5, _set6, _set7, _set8, _set9, _set10 };

    public SystemVIP systemVIP;
    public SystemPet systemPet;
    public SystemSetController systemSet;

    void Awake()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < gemPacks.Length; i++)
        {
            builder.AddProduct(gemPacks[i], ProductType.Consumable);
        }
        builder.AddProduct(_pet, ProductType.NonConsumable);
        builder.AddProduct(_vip, ProductType.NonConsumable);
        for (int i = 0; i < sets.Length; i++)
        {
            builder.AddProduct(sets[i], ProductType.Consumable);
        }
        // Initialization finishes asynchronously; until OnInitialized stores the controller,
        // purchase and restore requests are dropped with a log line.
        UnityPurchasing.Initialize(this, builder);
    }

    public static void BuyProductID(string productId)
    {
        if (m_StoreController == null)
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return;
        }
        // The result does not come back here; it arrives later through ProcessPurchase on success
        // or OnPurchaseFailed on failure.
        m_StoreController.InitiatePurchase(productId);
    }

    public static void RestorePurchases()
    {
        if (m_StoreController == null)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // The callback only logs the outcome; any restored products are delivered again through
        // ProcessPurchase, which grants them.
        m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) => {
            Debug.Log("RestorePurchases continuing: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// A paid purchase: a gem pack adds its gems, VIP and the third pet go to their screens, and set k
    /// (1 to 10) adds five colour-4 items: a weapon (type 0) of level k-1 and types 1 to 4 of level k+6.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        // The product ids are all different, so at most one branch in the checks below matches a
        // given purchase.
        for (int i = 0; i < gemPacks.Length; i++)
        {
            if (id == gemPacks[i])
            {
                GameManager.totalGem += gemsOfPack[i];
            }
        }
        if (id == _vip)
        {
            systemVIP.BuySuccessVip();
        }
        if (id == _pet)
        {
            systemPet.BuySuccessPet2();
        }
        for (int k = 1; k <= sets.Length; k++)
        {
            if (id == sets[k - 1])
            {
                // Example for set 3: a type-0 item of level 2 is added, then types 1 to 4 at level
                // 9, all with colour 4.
                systemSet.AddItemToList(0, k - 1, 4);
                for (int type = 1; type <= 4; type++)
                {
                    systemSet.AddItemToList(type, k + 6, 4);
                }
            }
        }
        // Complete tells the store the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
    }
}
