/*
 * Keeps one Play Games services object alive across scenes. It signs the player in a few seconds
 * after it first wakes, and it routes achievement, leaderboard and score calls through the active
 * social platform. Awake guards the single instance and schedules InitializeGPGS, which configures
 * and activates the Play Games platform and then signs in. Most public calls check
 * Social.localUser.authenticated first and do nothing while the player is signed out. OnMenuLoaded
 * rebinds the achievements button each time scene 0 loads, and LoadCompleted caches the ids of
 * completed achievements in a static list that HasAchievement reads.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GooglePlayGameServiceScript : MonoBehaviour {

	public Button achievmentButton;
	/// <summary>
	/// Ids of completed achievements; it stays null until LoadCompleted runs, and only that
	/// method's callback fills it.
	/// </summary>
	private static List<string> completed;
	private static int incrementor = 0;
	/// <summary>
	/// Set by the first copy's Awake; any later copy finds it non-null and destroys itself.
	/// </summary>
	private static GooglePlayGameServiceScript instance = null;

	public static GooglePlayGameServiceScript Instance {
		get { return instance; }
	}

	void Awake()
	{
		// A second copy arriving with a reloaded scene destroys itself at once and returns, so it
		// never listens for scene loads or schedules another sign-in.
		if(instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		instance = this;
		// Initialization runs about four seconds after the first Awake, so sign-in and every call
		// that needs authentication wait at least that long.
		Invoke ("InitializeGPGS", 4f);
	}


	void OnEnable()
	{
		SceneManager.sceneLoaded += OnMenuLoaded;
	}

	private void OnMenuLoaded(Scene scene, LoadSceneMode mode)
	{
		// Raised for the first scene too, after OnEnable, so this alone binds the button: on the
		// first load, and again on each reload of scene 0, which creates a new button.
		if(scene.buildIndex == 0) {
			// Scene 0 must hold an active object tagged AchButton with an AchievementsButton
			// component; otherwise FindWithTag returns null and this line throws.
			achievmentButton = GameObject.FindWithTag ("AchButton").GetComponent<AchievementsButton> ().achButton;
			achievmentButton.onClick.AddListener (ShowAchievements);
		}
	}

	private void InitializeGPGS() {
		// A default configuration. InitializeInstance must run before Activate, and Activate makes
		// Play Games the Social.Active platform that every Social call in this class goes through.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ().Build ();
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();

		SignIn ();
	}

	IEnumerator LoadAvatar() {
		Debug.Log ("Load Avatar Coroutine started!");
		float time = 0f;
		// Polls once per frame until the signed-in user's image has loaded, with no timeout.
		while (Social.localUser.image == null) {
			time += Time.fixedDeltaTime;
			yield return null;
		}
		StopCoroutine ("LoadAvatar");
	}

	public void SignIn() {
		// Authenticate reports its result through the callback; on failure nothing is logged and
		// no avatar load starts.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				Debug.Log ("Login Sucess " + Social.localUser.userName);
				StartCoroutine (LoadAvatar ());
			}
		});
	}

	/// <summary>
	/// Casts Social.Active, so this works only after InitializeGPGS has activated Play Games.
	/// </summary>
	public void SignOut() {
		((PlayGamesPlatform)Social.Active).SignOut ();
	}

	public void GetLeaderBoardID() {
		ILeaderboard lb = PlayGamesPlatform.Instance.CreateLeaderboard ();
		lb.id = GPGSIds.leaderboard_world_leaderboard; 
		lb.LoadScores ((bool ok) =>
		{
			if (ok) {
			} else {
				Debug.Log ("Error retrieving leaderboard");
			}
		});
	}

	public void GetScores() {
		// Requests up to 100 all-time public scores for the world leaderboard, starting around the
		// player's own rank.
		PlayGamesPlatform.Instance.LoadScores(GPGSIds.leaderboard_world_leaderboard, LeaderboardStart.PlayerCentered, 100, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
		{
		});
	}


	public void ShowAchievements()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI ();
			print ("authent");
		}
		else
		{
			print ("Not authent");
		}
	}

	public void ShowLeaderboards()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI ();
		}
	}

	public void UnlockAchievement(){
		if (Social.localUser.authenticated)
		{
		Social.ReportProgress(GPGSIds.achievement_yes_im_a_test_monkey, 500.0f, (bool success) => {
			if (success) {
				Debug.Log("Achievement Unlocked Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	/// <summary>
	/// Adds step to the static running total whether or not the player is signed in, but sends it
	/// to the incremental achievement only while authenticated. Steps taken while signed out
	/// therefore never reach the service, and a failed send is only logged. The other
	/// IncrementAchievement methods below follow the same steps for their own achievement ids.
	/// </summary>
	public void IncrementAchievement5(int step){
		incrementor += step;
		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_5_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement15(int step){
		incrementor += step;

		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_15_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement25(int step){
		incrementor += step;

		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_25_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement45(int step){
		incrementor += step;
		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_45_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement60(int step){
		incrementor += step;
		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_60_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement80(int step){
		incrementor += step;
		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_80_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement100(int step){
		incrementor += step;
		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_100_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement120(int step){
		incrementor += step;
		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_120_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	public void IncrementAchievement150(int step){
		incrementor += step;
		if (Social.localUser.authenticated)
		{
		PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_150_achievements, step, (bool success) => {
			if (success) {
				Debug.Log("Achievement Incremented Success");
			} else {
				Debug.Log("Achievement Unlock Fail");
			}
		});
		}
	}

	/// <summary>
	/// name is passed to ReportScore as the leaderboard id, not a player name; nothing is sent
	/// while signed out.
	/// </summary>
	public void SubmitToLeaderboard(string name, long score)
	{
		if (Social.localUser.authenticated)
		{
		Social.ReportScore (score, name, (bool success) => {
			if (success) {
				Debug.Log("Update Score Success");
			} else {
				Debug.Log("Update Score Fail");
			}
		});
		}
	}

	public static void LoadCompleted(){
		// The list is replaced before the sign-in check, so a signed-out call leaves it empty.
		// When signed in, it fills only once the asynchronous load returns.
		completed = new List<string> ();
		if (!Social.localUser.authenticated)
			return;
		Social.LoadAchievements (achievements => {
			if (achievements.Length > 0) {
				foreach (IAchievement achievement in achievements) {
					if (achievement.completed) {
						completed.Add (achievement.id);
					}
				}
			}
		});
	}

	/// <summary>
	/// LoadCompleted must have run first. This answers only from the cached list, so it returns
	/// false for achievements whose load has not returned yet, and always false while signed out.
	/// </summary>
	public static bool HasAchievement(string achID){

		if (Social.localUser.authenticated)
		{
			return completed.Contains (achID);
		}
		return false;
	}
}
