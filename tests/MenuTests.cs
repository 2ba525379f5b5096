/*
 * Tests for the start scene and the main menu. They cover the timed hand-off to the Game scene,
 * the play button's fade and first-run flag, the NescMenu gate and its purchase, Escape handling,
 * menu animations, and the frame rate and bloom settings per platform.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartSceneOpensTheGameSceneByItselfKeepingTheServices()
	{
		Start();
		// At 2.9 s the Start scene is still open; by 3.1 s the Game scene is open and Services is
		// still active.
		Run(2.9f);
		Assert.Null(Go("PlayBut"));
		Run(0.2f);
		Assert.True(Active("PlayBut"));
		Assert.True(Active("Services"));
	}

	[Fact]
	public void PlayButtonFadesInUnlocksAndStartsTheFirstRun()
	{
		Game();
		var label = Go("PlayLabel").GetComponent<UIWidget>();
		Assert.Equal(0, label.alpha);
		Click("PlayBut");
		// The label is still fading in, so this click is ignored.
		Assert.False(GameManager.Instance.IsGame);
		Run(1.5f);
		Assert.InRange(label.alpha, 0.1f, 0.9f);
		Run(0.5f);
		Assert.Equal(1, label.alpha);
		Key(KeyCode.Space);
		Assert.True(GameManager.Instance.IsGame);
		Assert.False(Active("MainMenu"));
		Assert.True(Active("GameMenu"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstRunGame"));
		// A second click during a run logs no further StartLevel.
		Click("PlayBut");
		Assert.Equal(1, Logged("StartLevel"));
	}

	[Fact]
	public void LaterRunOpensNescMenuUnlessInfiniteAndPurchasesBlockPlay()
	{
		Game();
		PlayerPrefs.SetInt("firstRunGame", 1);
		Reload();
		// After the first run, Play opens NescMenu instead of starting. In infinite mode it starts
		// directly, except while a purchase is in progress.
		Click("PlayBut");
		Assert.True(Active("NescMenu"));
		Assert.False(GameManager.Instance.IsGame);
		PlayerPrefs.SetInt("infinitiGame", 1);
		Reload();
		IAP.m_PurchaseInProgress = true;
		Click("PlayBut");
		Assert.False(GameManager.Instance.IsGame);
		IAP.m_PurchaseInProgress = false;
		Click("PlayBut");
		Assert.True(GameManager.Instance.IsGame);
	}

	[Fact]
	public void BoughtChanceTakesNescMenuBackToPlay()
	{
		Game(true);
		PlayerPrefs.SetInt("firstRunGame", 1);
		Reload();
		Click("PlayBut");
		Click("SecondChanceBut");
		// The unpaid purchase fails after about a second and NescMenu stays open. The paid one
		// closes it.
		Run(1.1f);
		Assert.Equal(1, Logged("InappPurchaseFailed Your Second Chance"));
		Assert.True(Active("NescMenu"));
		Pay();
		Click("SecondChanceBut");
		Run(1.1f);
		Assert.False(Active("NescMenu"));
		Click("PlayBut");
		Assert.True(GameManager.Instance.IsGame);
	}

	[Fact]
	public void EscapeQuitsInTheMenuAndAtGameOverOnly()
	{
		Game();
		Key(KeyCode.Escape);
		Assert.True(Host.quit);
		// The flag is cleared so the check during the run is meaningful.
		Host.quit = false;
		Play();
		Key(KeyCode.Escape);
		Assert.False(Host.quit);
		Die();
		Key(KeyCode.Escape);
		Assert.True(Host.quit);
	}

	[Fact]
	public void MenuElementsBobInTurnAndButtonsPulseWithTimeFrozen()
	{
		Game();
		Transform elem0 = Go("AnimElem0").transform, elem1 = Go("AnimElem1").transform;
		Run(0.45f);
		// AnimElem0 passes about -150 at 0.45 s and reaches -200 by 0.95 s. AnimElem1 stays at
		// -200 until its turn, which falls near 2.95 s.
		Assert.InRange(elem0.localPosition.y, -152, -148);
		Run(0.5f);
		Assert.InRange(elem0.localPosition.y, -201, -199);
		Assert.Equal(-200, elem1.localPosition.y);
		Run(2);
		Assert.InRange(elem1.localPosition.y, -152, -148);
		Assert.Equal(1, Go("Logo").transform.localScale.x, 3);
		// With time frozen the buttons still pulse. Taking the maximum over 120 frames catches
		// their peak scales of 1.1 and 1.2.
		Time.timeScale = 0;
		float play = 0, removeAds = 0;
		for (int i = 0; i < 120; i++)
		{
			Host.Frame();
			play = System.Math.Max(play, Go("PlayBut").transform.localScale.x);
			removeAds = System.Math.Max(removeAds, Go("RemoveAdsBut").transform.localScale.x);
		}
		Assert.Equal(1.1f, play, 2);
		Assert.Equal(1.2f, removeAds, 2);
	}

	[Fact]
	public void FrameRateIsSetAndBloomFollowsThePlatform()
	{
		Game();
		Assert.Equal(60, Application.targetFrameRate);
		// iPad and ARM Windows devices turn bloom off, while an iPhone model and a non-mobile
		// Windows player keep it on.
		Assert.False(Bloom(RuntimePlatform.IPhonePlayer, true, "iPad7,1"));
		Assert.True(Bloom(RuntimePlatform.IPhonePlayer, true, "iPhone9,1"));
		Assert.False(Bloom(RuntimePlatform.WSAPlayerARM, true, "Lumia"));
		Assert.True(Bloom(RuntimePlatform.WindowsPlayer, false, "PC"));
	}

	static bool Bloom(RuntimePlatform platform, bool mobile, string device)
	{
		Application.platform = platform;
		Application.isMobilePlatform = mobile;
		SystemInfo.deviceModel = device;
		// The reload makes the camera read the platform values set just above.
		Reload();
		return Go("Camera").GetComponent<BloomOptimized>().enabled;
	}
}
