/*
 * Sets up Unity IAP with seven products and exposes it to the game through static state, events
 * and Action delegates. Awake registers the catalogue and starts initialization, and OnInitialized
 * stores the controller and Apple extensions and sets isInitialized. Buttons call the static buy,
 * crossPurchase and restorePurchases actions, which point at this component's methods only while
 * it is enabled. purchaseInProgress fires when a purchase starts and again when it ends. A
 * successful purchase raises purchaseComplete with the generic product ID, which listeners compare
 * against their own.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAP : MonoBehaviour,IStoreListener
{
	public static IAP instance;
	public delegate void PurchaseComplete(string idPurchase);
	/// <summary>
	/// Starts with an empty delegate, so ProcessPurchase can invoke it without a null check even
	/// when nothing is subscribed.
	/// </summary>
	public static event PurchaseComplete purchaseComplete = delegate {};
	public delegate void PurchaseInProgress(bool isProgress);
	public static event PurchaseInProgress purchaseInProgress = delegate {};
	public static bool isInitialized = false;
	/// <summary>
	/// This flag is true between calling RestoreTransactions and its callback. Purchase-complete
	/// handlers read it to skip reloading the level for restored items.
	/// </summary>
	public static bool isRestorePurchases = false;
	
	public static IStoreController m_Controller;
	public static IAppleExtensions m_AppleExtensions;
	
	/// <summary>
	/// These Actions are null until OnEnable adds handlers. Invoking one while this component is
	/// disabled or absent throws a NullReferenceException.
	/// </summary>
	public static Action<string> buy;
	public static Action restorePurchases;
	public static Action crossPurchase;
	
	/// <summary>
	/// Lets Buy start only one purchase at a time. ProcessPurchase and OnPurchaseFailed clear it.
	/// </summary>
	public static bool m_PurchaseInProgress;
	
	Selectable m_InteractableSelectable;
	
	public void Awake()
	{
		instance = this;
		
		var module = StandardPurchasingModule.Instance();
		// This mode only affects the fake store Unity IAP uses where no real store is available,
		// such as in the editor.
		module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
		var builder = ConfigurationBuilder.Instance(module);

		// The first argument is the generic ID the rest of the game passes around. The IDs table
		// maps it to each store's own product ID.
		builder.AddProduct("Infinite Chances + No Ads", ProductType.NonConsumable, new IDs(){
			{ "at.evdadex.NeverEverSecondChanceNESCpy.pack2", AppleAppStore.Name },
			{ "com.selratix.NeverEverSecondChance.purchase1", "WinRT" },
			{ "combo", GooglePlay.Name },
		});

		builder.AddProduct("Your Second Chance", ProductType.Consumable, new IDs(){
			{ "at.evdadex.NeverEverSecondChanceNESCpy.pack3", AppleAppStore.Name },
			{ "com.selratix.NeverEverSecondChance.chance", "WinRT" },
			{ "chance", GooglePlay.Name },
		});

		builder.AddProduct("Progress Save", ProductType.NonConsumable, new IDs(){
			{ "at.evdadex.NeverEverSecondChanceNESCpy.pack5", AppleAppStore.Name },
			{ "com.selratix.NeverEverSecondChance.purchase3", "WinRT" },
			{ "progress", GooglePlay.Name },
		});
		
		builder.AddProduct("Continue Game", ProductType.Consumable, new IDs(){
			{ "at.evdadex.NeverEverSecondChanceNESCpy.pack9", AppleAppStore.Name },
			{ "com.selratix.NeverEverSecondChance.purchase3", "WinRT" },
			{ "continue", GooglePlay.Name },
		});

		builder.AddProduct("Save Season Spring", ProductType.NonConsumable, new IDs(){
			{ "at.evdadex.NeverEverSecondChanceNESCpy.pack6", AppleAppStore.Name },
			{ "com.selratix.NeverEverSecondChance.purchase3", "WinRT" },
			{ "spring", GooglePlay.Name },
		});

		builder.AddProduct("Save Season Summer", ProductType.NonConsumable, new IDs(){
			{ "at.evdadex.NeverEverSecondChanceNESCpy.pack7", AppleAppStore.Name },
			{ "com.selratix.NeverEverSecondChance.purchase3", "WinRT" },
			{ "summer", GooglePlay.Name },
		});

		builder.AddProduct("Save Season Autumn", ProductType.NonConsumable, new IDs(){
			{ "at.evdadex.NeverEverSecondChanceNESCpy.pack8", AppleAppStore.Name },
			{ "com.selratix.NeverEverSecondChance.purchase3", "WinRT" },
			{ "autumn", GooglePlay.Name },
		});

		// Initialization is asynchronous. Until OnInitialized runs, Buy, CrossPurchase and
		// RestorePurchases show the no-internet message instead.
		UnityPurchasing.Initialize(this, builder);
	}
	
	void OnEnable()
	{
		AMEvents.Ad.CrossClicked += CrossPurchase;
		crossPurchase += CrossPurchase;
		buy += Buy;
		restorePurchases += RestorePurchases;
	}
	
	void OnDisable()
	{
		AMEvents.Ad.CrossClicked -= CrossPurchase;
		crossPurchase -= CrossPurchase;
		buy -= Buy;
		restorePurchases -= RestorePurchases;
	}
	
	/// <summary>
	/// Needs both the internet flag and an initialized store, and otherwise shows the popup.
	/// Because the in-progress check comes after that, a second tap while a purchase is open does
	/// nothing.
	/// </summary>
	public void Buy(string idPurchase)
	{
		if (InternetChecker.internetState && isInitialized)
		{
			if (m_PurchaseInProgress == true) return;
			// WithID takes the generic ID registered in Awake, not the store-specific one.
			m_Controller.InitiatePurchase(m_Controller.products.WithID(idPurchase));
			m_PurchaseInProgress = true;
			if (purchaseInProgress != null) purchaseInProgress(m_PurchaseInProgress);
		}
		else NoInternetMessageManager.instance.ShowMessage();
	}
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_Controller = controller;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
		// Deferred purchases are only logged, by OnDeferred.
		m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
		isInitialized = true;
		Debug.Log ("isInitialized " + isInitialized);
	}
	
	/// <summary>
	/// Returning Complete tells Unity IAP the purchase is finished, so any reward has to be granted
	/// by purchaseComplete listeners during this call. This method also runs for restored
	/// transactions, which is why listeners check isRestorePurchases.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log ("Receipt: " + e.purchasedProduct.receipt);
		
		m_PurchaseInProgress = false;
		if (purchaseInProgress != null) purchaseInProgress(m_PurchaseInProgress);
		// Only the no-ads bundle turns off the banner here. Its other effects come from
		// purchaseComplete listeners.
		if (e.purchasedProduct.definition.id == "Infinite Chances + No Ads")
		{
			AMEvents.Ad.Banner.DisableAd();
		}
		purchaseComplete (e.purchasedProduct.definition.id);
		AnalytiAll.EventManager.InappPurchaseCompleted(e.purchasedProduct.definition.id);
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		Debug.Log("Purchase failed: " + item.definition.id);
		Debug.Log(r);
		
		// A user cancellation and any other failure go to separate analytics events. In both cases
		// an interstitial is shown and the in-progress flag is cleared.
		if (r == PurchaseFailureReason.UserCancelled)
		{
			AnalytiAll.EventManager.InappPurchaseCancelled(item.definition.id);
		}
		else
		{
			AnalytiAll.EventManager.InappPurchaseFailed(item.definition.id);
		}
		
		AMEvents.Ad.Interstitial.ShowInterstitial();
		m_PurchaseInProgress = false;
		if (purchaseInProgress != null) purchaseInProgress(m_PurchaseInProgress);
	}
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// isInitialized stays false, so Buy and the other entry points keep showing the
		// no-internet message. No retry is started here.
		isInitialized = false;
		print ("isInitialized " + isInitialized);
		Debug.Log ("Billing failed to initialize!");
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			Debug.Log ("No products available for purchase!");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			Debug.Log ("Billing disabled!");
			break;
		}
	}
	
	/// <summary>
	/// Reached both from AMEvents cross clicks and from the static crossPurchase action. It always
	/// buys the no-ads bundle through Buy.
	/// </summary>
	public void CrossPurchase()
	{
		if (InternetChecker.internetState && isInitialized)
		{
			Buy("Infinite Chances + No Ads");
		}
		else NoInternetMessageManager.instance.ShowMessage();
	}
	
	/// <summary>
	/// Restoring goes through the Apple extension stored in OnInitialized.
	/// </summary>
	void RestorePurchases()
	{
		if (InternetChecker.internetState && isInitialized)
		{
			isRestorePurchases = true;
			m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
		}
		else NoInternetMessageManager.instance.ShowMessage();
	}
	
	/// <summary>
	/// Clears isRestorePurchases whether or not the restore succeeded, so the flag covers only the
	/// restore window.
	/// </summary>
	public static void OnTransactionsRestored(bool success)
	{
		AnalytiAll.EventManager.InappPurchaseRestored(success);
		isRestorePurchases = false;
		Debug.Log("Transactions restored.");
	}
	
	void OnDeferred(Product item)
	{
		Debug.Log("Purchase deferred: " + item.definition.id);
	}
}
