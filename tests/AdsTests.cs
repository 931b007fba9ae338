using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class AdsTests : GameTest
{
	adsmanager ads;

	/// <summary>
	/// The frame runs every Start; SkippedOrFailedVideosGiveNothing shows the videos are
	/// unavailable before it.
	/// </summary>
	void LoadMenu()
	{
		SceneManager.LoadScene(0);
		Engine.Frame(0.1f);
		ads = adsmanager.Instance;
	}

	// What the button that offers the video does.
	void Watch(int videoCase)
	{
		InAppPurchaseScript.Instance.RewaredVideoCase = videoCase;
		adsmanager.Instance.showVideo();
	}

	[Fact]
	public void FinishedVideosRewardInTheMenuAndInTheLevel()
	{
		// The assertions take coins as starting at 0: case 10 in the menu adds 100, as
		// MainMenu.Rewardcoins would, then in the level case 1 adds 50 and case 6 adds 100,
		// matching Reward and rewardDoubleCoins: 0, 100, 150, 250.
		LoadMenu();
		Watch(10);
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
		SceneManager.LoadScene(1);
		Watch(1);
		Assert.Equal(150, PlayerPrefs.GetInt("coins"));
		Watch(6);
		Assert.Equal(250, PlayerPrefs.GetInt("coins"));
		GameManager manager = Object.FindObjectOfType<GameManager>();
		InGameUI ui = Object.FindObjectOfType<InGameUI>();
		// With no shots left, the test expects GameOverUI shown after one frame; case 4 then gives
		// rewardbullets' three shots, 0 to 3, and hides the panel.
		manager.currentShot = 0;
		Engine.Frame(0.1f);
		Assert.True(ui.GameOverUI.activeSelf);
		Watch(4);
		Assert.Equal(3, manager.currentShot);
		Assert.False(ui.GameOverUI.activeSelf);
	}

	[Fact]
	public void WeaponsUnlockOnExactlyTheirViewCount()
	{
		LoadMenu();
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		// cases[i] unlocks weapons[i] after views[i] videos: case 2 needs 3, case 3 needs 6, case
		// 5 needs 10, case 7 needs 15 and case 9 needs 19. Each view must close the panel and
		// raise the weapon key plus "video". The weapon stays at 0 and its lock stays shown until
		// the last view, when the key becomes 1 and the lock hides.
		int[] cases = { 2, 3, 5, 7, 9 }, views = { 3, 6, 10, 15, 19 };
		string[] weapons = { "secondweapon", "thirdweapon", "fifthweapon", "seventhweapon", "ninethweapon" };
		for (int i = 0; i < cases.Length; i++)
			for (int view = 1; view <= views[i]; view++)
			{
				menu.videoPanel.SetActive(true);
				Watch(cases[i]);
				Assert.False(menu.videoPanel.activeSelf);
				Assert.Equal(view, PlayerPrefs.GetInt(weapons[i] + "video"));
				Assert.Equal(view == views[i] ? 1 : 0, PlayerPrefs.GetInt(weapons[i]));
				Assert.Equal(view < views[i], menu.weaponLocks[i].activeSelf);
			}
		Assert.DoesNotContain(menu.weaponLocks, l => l.activeSelf);
	}

	[Fact]
	public void SkippedOrFailedVideosGiveNothing()
	{
		SceneManager.LoadScene(0);
		adsmanager notStarted = Object.FindObjectOfType<adsmanager>();
		Assert.False(notStarted.isrewardedVideoAvailable() || notStarted.isVideoADAvailable());
		InAppPurchaseScript.Instance.RewaredVideoCase = 10;
		notStarted.showVideo();
		Assert.Contains("Video failed to show", log);
		Engine.Frame(0.1f);
		Assert.True(adsmanager.Instance.isrewardedVideoAvailable() && adsmanager.Instance.isVideoADAvailable());
		// A Skipped result passed straight to the handler gives no coins, even with case 10 still
		// set.
		adsmanager.Instance.HandleRewardBasedVideoRewarded(ShowResult.Skipped);
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void InterstitialShowsOnlyWhenLoadedAndIsRequestedAgain()
	{
		LoadMenu();
		ads.ShowInterstitial();
		Assert.Equal(0, log.Count(l => l.StartsWith("Interstitial shown")));
		Engine.Frame(0.1f);
		ads.ShowInterstitial();
		ads.ShowInterstitial();
		Assert.Equal(1, log.Count(l => l.StartsWith("Interstitial shown")));
		Engine.Frame(0.1f);
		ads.ShowInterstitial();
		Assert.Equal(2, log.Count(l => l.StartsWith("Interstitial shown")));
	}

	[Fact]
	public void BannerLoadsHiddenAndMovesWithTheScreen()
	{
		// Loading the menu loads the banner at the bottom and hides it; SetBannerPosition is
		// expected to use the bottom only for Loading and the top right for every other screen.
		LoadMenu();
		Assert.Equal(new[] { "Banner: loaded at Bottom", "Banner: hidden" }, log.Where(l => l.StartsWith("Banner")));
		ads.ShowBanner();
		Assert.Equal("Banner: shown at Bottom", log.Last());
		foreach (MyBannerScreen screen in Enum.GetValues<MyBannerScreen>())
		{
			ads.SetBannerPosition(screen);
			Assert.Equal(screen == MyBannerScreen.Loading ? "Banner: at Bottom" : "Banner: at TopRight", log.Last());
		}
		ads.HideBanner();
		Assert.Equal("Banner: hidden", log.Last());
	}

	[Fact]
	public void PlayTimeCountsThisRunAndAllRuns()
	{
		// Both flags are static, so they are cleared first. 100 s in one run sets neither. After
		// Engine.Reset, which keeps PlayerPrefs, 81 s more brings the total to 181 s and sets
		// totalbool while currentbool stays false. At 121 s in this run currentbool is set too.
		adsmanager.currentbool = adsmanager.totalbool = false;
		SceneManager.LoadScene(0);
		Engine.Run(100f);
		Application.Quit();
		Assert.False(adsmanager.currentbool || adsmanager.totalbool);
		Engine.Reset();
		SceneManager.LoadScene(0);
		Engine.Run(81f);
		Assert.False(adsmanager.currentbool);
		Assert.True(adsmanager.totalbool);
		Engine.Run(40f);
		Assert.True(adsmanager.currentbool);
	}
}
