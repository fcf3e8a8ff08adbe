using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app purchases of the main menu's gold shop. Each Buy asks the store for its product;
/// only the store's paid answer (ProcessPurchase) credits what the product holds.
/// </summary>
public class Test : MonoBehaviour, IStoreListener
{
    public static Test Instance;

    // What each product holds, as PlayerPrefs counts it adds to: the coin packs add Money, the
    // kits add medkits, grenades and mines.
    static readonly Dictionary<string, (string key, int count)[]> products = new Dictionary<string, (string key, int count)[]>
    {
        { "money_5", new[] { ("Money", 5000) } },
        { "money_15", new[] { ("Money", 15000) } },
        { "money_30", new[] { ("Money", 30000) } },
        { "money_50", new[] { ("Money", 50000) } },
        { "money_500", new[] { ("Money", 500000) } },
        { "kit_1", new[] { ("Health_little", 3), ("Health_big", 1) } },
        { "kit_2", new[] { ("GrenadeFire", 3), ("GrenadeFlash", 3), ("Mine", 3) } },
        { "kit_3", new[] { ("Health_big", 3), ("GrenadeFire", 5), ("Mine", 5) } },
        { "kit_4", new[] { ("Health_little", 5), ("Health_big", 5), ("GrenadeFire", 5), ("GrenadeFlash", 5), ("Mine", 5) } },
    };

    private IStoreController controller;

    void Awake()
    {
        Instance = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in products.Keys)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void Buy5() { Buy("money_5"); }
    public void Buy15() { Buy("money_15"); }
    public void Buy30() { Buy("money_30"); }
    public void Buy50() { Buy("money_50"); }
    public void Buy500() { Buy("money_500"); }
    public void BuyKit_1() { Buy("kit_1"); }
    public void BuyKit_2() { Buy("kit_2"); }
    public void BuyKit_3() { Buy("kit_3"); }
    public void BuyKit_4() { Buy("kit_4"); }

    void Buy(string productId)
    {
        // Before the store has answered the initialization nothing can be bought.
        if (controller != null)
        {
            controller.InitiatePurchase(productId);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Purchasing failed to initialize: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        foreach (var (key, count) in products[e.purchasedProduct.definition.id])
        {
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + count);
        }
        PlayerPrefs.Save();
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("Purchase of " + i.definition.id + " failed: " + p);
    }
}
