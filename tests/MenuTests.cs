/*
 * Drives the menu scene and checks sign-in, achievements, leaderboard, icon ad and button events
 * through log messages and shared statics. Sign-in completes about four seconds after the first
 * load, and score and achievement submissions count only while signed in. SignedIn waits past that
 * delay and returns the shared instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
	GooglePlayGameServiceScript SignedIn()
	{
		SceneManager.LoadScene(0);
		// 4.5 s is past the four-second sign-in delay checked below.
		Engine.Run(4.5f);
		return GooglePlayGameServiceScript.Instance;
	}

	void ClickAchievements()
	{
		Object.FindObjectOfType<AchievementsButton>().achButton.onClick.Invoke();
	}

	[Fact]
	public void SignsInFourSecondsAfterTheFirstAwakeOnly()
	{
		SceneManager.LoadScene(0);
		GooglePlayGameServiceScript first = GooglePlayGameServiceScript.Instance;
		Engine.Run(3.9f);
		Assert.False(Social.localUser.authenticated);
		Engine.Run(0.2f);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1, Count("Login Sucess " + Social.localUser.userName));
		// Reloading must keep the first instance and not sign in again, so only one login line
		// appears.
		SceneManager.LoadScene(0);
		Engine.Run(5f);
		Assert.True(first && first == Object.FindObjectOfType<GooglePlayGameServiceScript>());
		Assert.Single(log, l => l.StartsWith("Login Sucess"));
		first.SignOut();
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void AchievementsButtonOpensOnceSignedOutSignedInAndAfterAReload()
	{
		SceneManager.LoadScene(0);
		// Before sign-in the click logs "Not authent" only. After it, each click logs exactly
		// "authent" and opens the UI, even right after a reload, giving two openings in total.
		ClickAchievements();
		Assert.Equal(1, Count("Not authent"));
		Engine.Run(4.5f);
		ClickAchievements();
		Assert.Equal(1, Count("authent"));
		SceneManager.LoadScene(0);
		ClickAchievements();
		Assert.Equal(2, Count("authent"));
		Assert.Equal(2, log.Count(l => l.StartsWith("Achievements UI")));
	}

	[Fact]
	public void LeaderboardTakesScoresOnlyWhileSignedIn()
	{
		GooglePlayGameServiceScript games = SignedIn();
		string board = GPGSIds.leaderboard_world_leaderboard;
		// Of 120 and 80 the board keeps 120 as best. The 500 sent while signed out and the show
		// call made then add no lines.
		games.SubmitToLeaderboard(board, 120);
		games.SubmitToLeaderboard(board, 80);
		games.GetLeaderBoardID();
		games.SignOut();
		games.SubmitToLeaderboard(board, 500);
		games.ShowLeaderboards();
		games.SignIn();
		games.ShowLeaderboards();
		Assert.Equal(2, Count("Update Score Success"));
		Assert.Equal(new[] { "Leaderboards UI: " + board + " best 120;" }, log.Where(l => l.StartsWith("Leaderboards")));
		Assert.DoesNotContain("Error retrieving leaderboard", log);
		games.SignOut();
		games.GetLeaderBoardID();
		Assert.Contains("Error retrieving leaderboard", log);
	}

	[Fact]
	public void AchievementsAreSentToTheirOwnIdsWhileSignedIn()
	{
		GooglePlayGameServiceScript games = SignedIn();
		games.UnlockAchievement();
		string[] counts = { "5", "15", "25", "45", "60", "80", "100", "120", "150" };
		foreach (string count in counts)
			games.GetType().GetMethod("IncrementAchievement" + count).Invoke(games, new object[] { int.Parse(count) });
		GooglePlayGameServiceScript.LoadCompleted();
		Assert.True(GooglePlayGameServiceScript.HasAchievement(GPGSIds.achievement_yes_im_a_test_monkey));
		Assert.False(GooglePlayGameServiceScript.HasAchievement(GPGSIds.achievement_5_achievements));
		games.SignOut();
		// An increment made while signed out is dropped, so the 5-achievement still shows 5 steps
		// below.
		games.IncrementAchievement5(50);
		GooglePlayGameServiceScript.LoadCompleted();
		Assert.False(GooglePlayGameServiceScript.HasAchievement(GPGSIds.achievement_yes_im_a_test_monkey));
		games.SignIn();
		games.ShowAchievements();
		string shown = log.Last(l => l.StartsWith("Achievements UI"));
		// Each incremental achievement shows its own id at 0% with its step count.
		foreach (string count in counts)
			Assert.Contains(" " + typeof(GPGSIds).GetField("achievement_" + count + "_achievements").GetValue(null) + " 0% " + count + " steps;", shown);
		Assert.Equal(counts.Length, Count("Achievement Incremented Success"));
	}

	[Fact]
	public void IconAdShowsTheNextIconEachTimeAndOpensItsAddress()
	{
		SceneManager.LoadScene(0);
		IconAd icon = Object.FindObjectOfType<IconAd>();
		// Every re-enable moves to the next icon, starting at index 1 and wrapping to 0, and a
		// click opens the URL at the same index.
		foreach (int shown in new[] { 1, 2, 0 })
		{
			Assert.Same(icon.sprite[shown], icon.Ad.sprite);
			Assert.True(icon.me.activeSelf);
			icon.OnClick();
			Assert.Equal("OpenURL " + icon.URL[shown], log.Last());
			icon.gameObject.SetActive(false);
			icon.gameObject.SetActive(true);
		}
		// Without the analytics object, enabling the icon hides it.
		Object.DestroyImmediate(Object.FindObjectOfType<GoogleAnalyticsV4>().gameObject);
		icon.gameObject.SetActive(false);
		icon.gameObject.SetActive(true);
		Assert.False(icon.me.activeSelf);
	}

	[Fact]
	public void ButtonClickRaisesButtonDownWithItsNameWhileEnabled()
	{
		SceneManager.LoadScene(0);
		object sender = null;
		// The static event receives the button's name as sender. The button is subscribed while it
		// is active and removed when it is disabled.
		ButtonScript.buttonDown += (obj, args) => sender = obj;
		ButtonScript play = Object.FindObjectOfType<ButtonScript>();
		play.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Play", sender);
		Assert.Contains(play, ButtonScript.buttonDown.GetInvocationList().Select(d => d.Target));
		play.gameObject.SetActive(false);
		Assert.DoesNotContain(play, ButtonScript.buttonDown.GetInvocationList().Select(d => d.Target));
	}
}
