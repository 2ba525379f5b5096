/*
 * Store tests: the product catalogue, buy buttons that fail unpaid and succeed once Pay is set,
 * features unlocked by purchases, restore, the start scene's remove-ads button, the internet check
 * that gates the store, and sound volumes. Each purchase ends about a second after it starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void BuyButtonsShowPricesAndBuyUnpaidOrPaid()
	{
		Game(true);
		foreach (string id in new[] { "Infinite Chances + No Ads", "Your Second Chance", "Progress Save", "Continue Game", "Save Season Spring", "Save Season Summer", "Save Season Autumn" })
			Assert.NotNull(IAP.m_Controller.products.WithID(id));
		Play();
		Die();
		Run(1.1f);
		Assert.Equal("$0.99", Text("InfiniteBut0Price"));
		Click("InfiniteBut0");
		// The flag is raised at the click and cleared when the purchase fails about a second
		// later.
		Assert.True(IAP.m_PurchaseInProgress);
		Assert.Equal(2, Logged("Sound: tap"));
		Run(1.1f);
		Assert.False(IAP.m_PurchaseInProgress);
		Assert.Equal(1, Logged("InappPurchaseFailed Infinite Chances + No Ads"));
		// The failed purchase is followed by one interstitial ad.
		Assert.Equal(1, Logged("Ad: interstitial shown"));
		Pay();
		Click("InfiniteBut0");
		Run(1.1f);
		Assert.Equal(1, Logged("InappPurchaseCompleted Infinite Chances + No Ads"));
		// After success the button stops taking clicks. Within 1.7 s its price has shrunk to 0 and
		// its icon has grown to full size.
		Assert.False(Go("InfiniteBut0").GetComponent<BoxCollider>().enabled);
		Run(1.7f);
		Assert.Equal(0, Go("InfiniteBut0Price").transform.localScale.x);
		Assert.Equal(1, Go("InfiniteBut0Icon").transform.localScale.x, 2);
	}

	[Fact]
	public void CompletedPurchasesUnlockTheirFeatures()
	{
		Game(true);
		Pay();
		IAP.buy("Infinite Chances + No Ads");
		Run(1.1f);
		// The infinite purchase also switches ads off and hides the remove-ads and restore
		// buttons.
		Assert.True(GameStateManager.Instance.InfinitiGame);
		Assert.True(AMEvents.Ad.Banner.IsAdDisabled());
		Assert.False(Active("RemoveAdsBut"));
		Assert.False(Active("RestorePurchasesBut"));
		Play();
		IAP.buy("Your Second Chance");
		Run(1.1f);
		Assert.False(GameStateManager.Instance.FirstRunGame);
		IAP.buy("Progress Save");
		Run(1.1f);
		// Buying Progress Save reloads the scene and stores a value within 0.001 of the best
		// progress.
		Assert.Equal(2, Logged("Scene: Game"));
		Assert.True(SaveProgressManager.Instance.ProgressSave > 0);
		Assert.InRange(PlayerPrefs.GetFloat("bestProgress") - SaveProgressManager.Instance.ProgressSave, 0, 0.001f);
		Assert.True(SaveProgressManager.Instance.IsSave);
	}

	[Fact]
	public void RestoreResendsWhatWasBoughtWithoutReloading()
	{
		Game(true);
		Pay();
		IAP.buy("Progress Save");
		Run(1.1f);
		PlayerPrefs.SetInt("isSaveProgress", 0);
		Host.Frame();
		Click("RestorePurchasesBut");
		Run(1.1f);
		// Restore sets the flag back to 1 without a reload, so the count stays at 2: the first
		// load and the reload from the purchase.
		Assert.Equal(1, PlayerPrefs.GetInt("isSaveProgress"));
		Assert.Equal(2, Logged("Scene: Game"));
		Assert.Equal(1, Logged("InappPurchaseRestored True"));
		Assert.False(IAP.isRestorePurchases);
		// Once isGoogle is set, the restore button hides within 0.2 s.
		InitSceneLoader.Instance.isGoogle = true;
		Run(0.2f);
		Assert.False(Active("RestorePurchasesBut"));
	}

	[Fact]
	public void StartSceneRemoveAdsHoldsTheLoadUntilThePurchaseEnds()
	{
		Start(true);
		Run(2.5f);
		Click("RemoveAdsStartSceneBut");
		Assert.True(IAP.m_PurchaseInProgress);
		// The scene would normally change at 3 s. At 3.3 s it is held for the running purchase,
		// and it moves on once the purchase fails.
		Run(0.8f);
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		Run(0.4f);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Logged("InappPurchaseFailed Infinite Chances + No Ads"));
		Pay();
		Click("RemoveAdsBut");
		Run(1.2f);
		Assert.False(Active("RemoveAdsBut"));
	}

	[Fact]
	public void StartSceneRemoveAdsHidesWhenAdsAreOff()
	{
		// With ads already disabled, the start-scene button hides on its first frame.
		AMEvents.Ad.Banner.DisableAd();
		Start();
		Host.Frame();
		Assert.False(Active("RemoveAdsStartSceneBut"));
	}

	[Fact]
	public void InternetCheckDecidesBetweenTheMessageAndTheStore()
	{
		Start();
		Run(1);
		// Offline, the click shows the no-internet message, which is still present after the
		// change to the Game scene.
		Click("RemoveAdsStartSceneBut");
		Run(2.1f);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.NotNull(Go("NoInternetMessage(Clone)"));
		bool? reach = null, paused = false;
		InternetChecker.InternetReachability seen = state => reach = state;
		CrossManager.Pause pause = () => paused = true;
		// intReach and pause are static events, so the handlers are removed at the end to keep
		// them from reaching later tests.
		InternetChecker.intReach += seen;
		CrossManager.pause += pause;
		Run(5);
		Assert.False(reach);
		Assert.Equal(1, Logged("Ad: cross off"));
		IAP.buy("Continue Game");
		// Two offline buys still give only one message.
		IAP.buy("Continue Game");
		Assert.Single(Host.Active, g => g.name == "NoInternetMessage(Clone)");
		Click("CloseMessageBut");
		Host.Frame();
		Assert.Null(Go("NoInternetMessage(Clone)"));
		// Offline, the cross raises pause and shows the message without starting a purchase. Once
		// the check reaches the listener, the same click starts one.
		AMEvents.Ad.ClickCross();
		Assert.True(paused);
		Assert.NotNull(Go("NoInternetMessage(Clone)"));
		Assert.False(IAP.m_PurchaseInProgress);
		InternetChecker.instance.Server = Server();
		Run(5);
		Assert.True(reach);
		AMEvents.Ad.ClickCross();
		Assert.True(IAP.m_PurchaseInProgress);
		InternetChecker.intReach -= seen;
		CrossManager.pause -= pause;
	}

	[Fact]
	public void SoundsPlayAtTheirVolumes()
	{
		Game();
		SoundManager sound = SoundManager.Instance;
		sound.Play(sound.tap);
		sound.Play(sound.lose);
		sound.Play(sound.animalKill);
		sound.Play(sound.thunder);
		sound.Play(sound.rain, true);
		sound.Stop();
		// The expected volumes are 0.7 for taps and losses, 1 for kills and thunder, and 0.5 for
		// looped rain.
		Assert.Equal(1, Logged("Sound: tap at 0.7"));
		Assert.Equal(1, Logged("Sound: lose at 0.7"));
		Assert.Equal(1, Logged("Sound: animalKill at 1"));
		Assert.Equal(1, Logged("Sound: thunder at 1"));
		Assert.Equal(1, Logged("Sound: rain at 0.5, looped"));
		Assert.Equal(1, Logged("Sound stopped"));
	}
}
