// The start: plays the engine's part (the build settings, loading scenes, running frames) and the
// player's (clicks, one short level) for one session, and prints the log. Scene 0 is the menu and
// scene 1 a level, built from the project's classes with their fields set as the scene files would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Kept so Main can click the menu's second-weapon video button directly, since no script of
	/// its own sits on that object for FindObjectOfType to reach.
	/// </summary>
	static Button weaponVideo;
	/// <summary>
	/// A bare Collider2D on an object with no script; Main passes it as the argument of the bomb's
	/// OnTriggerEnter2D message.
	/// </summary>
	static Collider2D stickman;

	public static void RegisterScenes()
	{
		// The array index is the build index, so LoadScene(0) runs BuildMenu and LoadScene(1) runs
		// BuildLevel; swapping the two entries swaps the scenes.
		Engine.Scenes = new Action[] { BuildMenu, BuildLevel };
	}

	static void BuildMenu()
	{
		// BuildMenu runs inside SceneManager.LoadScene, so every field assigned after an
		// AddComponent below is already in place when these scripts get Awake and OnEnable.
		new GameObject("GooglePlayGames").AddComponent<GooglePlayGameServiceScript>();
		new GameObject("AdsManager").AddComponent<adsmanager>();
		new GameObject("InAppPurchase").AddComponent<InAppPurchaseScript>();
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
		GameObject achievements = new GameObject("AchievementsButton") { tag = "AchButton" };
		// Main later finds this button through FindObjectOfType<AchievementsButton>().achButton,
		// so achButton must be set here or that click would throw.
		achievements.AddComponent<AchievementsButton>().achButton = achievements.AddComponent<Button>();
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.videoPanel = new GameObject("WeaponVideoPanel");
		// MainMenu.LoadWeaponrySystem pairs weaponLocks[i] with its own weapons[i], second through
		// ninth, for all five keys, so this array needs the same order and at least five entries
		// or the loop indexes past its end.
		menu.weaponLocks = new[] { "Second", "Third", "Fifth", "Seventh", "Nineth" }.Select(w => new GameObject(w + "WeaponLock")).ToArray();
		weaponVideo = new GameObject("SecondWeaponVideo").AddComponent<Button>();
		// InAppPurchaseScript.Instance is set in that script's Awake, which has run long before
		// any click; the reward case must be set before showVideo is called.
		weaponVideo.onClick.AddListener(() =>
		{
			InAppPurchaseScript.Instance.RewaredVideoCase = 2;
			adsmanager.Instance.showVideo();
		});
		GameObject play = new GameObject("Play");
		// The listener is the ButtonScript on the same Play object, and Main clicks it by going
		// back through FindObjectOfType<ButtonScript>().GetComponent<Button>().
		play.AddComponent<Button>().onClick.AddListener(play.AddComponent<ButtonScript>().StartLevel);
		IconAd icon = new GameObject("IconAd").AddComponent<IconAd>();
		icon.me = new GameObject("Icon");
		icon.Ad = icon.me.AddComponent<Image>();
		// URL[i] is built from sprite[i].name, so the two arrays keep the same length and order:
		// three sprites give three addresses.
		icon.sprite = new[] { "GameA", "GameB", "GameC" }.Select(g => new Sprite { name = g }).ToArray();
		icon.URL = icon.sprite.Select(s => "https://example.com/" + s.name).ToArray();
	}

	static void BuildLevel()
	{
		// LoadScene destroys every object not marked kept, and this script never marks its object,
		// so the level builds its own InAppPurchaseScript, whose Awake points Instance at the new
		// one.
		new GameObject("InAppPurchase").AddComponent<InAppPurchaseScript>();
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		// One stickman and three shots; the shot Main plays takes each down by one, leaving 0
		// stickmen and 2 shots.
		manager.StickManCount = 1;
		manager.currentShot = 3;
		new GameObject("SoundController").AddComponent<SoundController>().prisonbreak = new GameObject("prisonbreak").AddComponent<AudioSource>();
		InGameUI ui = new GameObject("InGameUI").AddComponent<InGameUI>();
		ui.GameOverUI = new GameObject("GameOverUI");
		ui.LevelComplete = new GameObject("LevelComplete");
		// Both panels start hidden, so the activeSelf values Main prints show only whether
		// something turned one on after the level loaded.
		ui.GameOverUI.SetActive(false);
		ui.LevelComplete.SetActive(false);
		GameObject prisoner = new GameObject("Prisoner") { tag = "Friend" };
		// FindWithTag("Friend") matches this object, and anim is the Animator on the same object.
		prisoner.AddComponent<PrisonerScript>().anim = prisoner.AddComponent<Animator>();
		new GameObject("Cage").AddComponent<cage>();
		// parents is the ParentBomb whose StickMan Main destroys after the trigger.
		new GameObject("Bomb").AddComponent<Bomb>().parents = new GameObject("ParentBomb").AddComponent<ParentBomb>();
		stickman = new GameObject("Stickman").AddComponent<Collider2D>();
	}

	static void Say(string line)
	{
		// Time.time moves only inside Engine.Frame, by 0.1 per frame, so the first line prints 0.0
		// and the line after Run(3.5f), 35 frames, prints 3.5.
		Console.WriteLine("-- " + Time.time.ToString("0.0") + " s: " + line);
	}

	static void Main()
	{
		RegisterScenes();
		PlayerPrefs.SetInt("sound", 1);
		SceneManager.LoadScene(0);
		Say("the menu is loaded");
		// Sign-in is read at 3.5 s and again at 4.5 s, so the two lines show whether it had
		// happened by each time.
		Engine.Run(3.5f);
		Say("signed in: " + Social.localUser.authenticated);
		Engine.Run(1f);
		Say("signed in: " + Social.localUser.authenticated + "; the player clicks the achievements button");
		// Invoking onClick stands in for a tap; it does something only if a listener has been
		// added to achButton by then.
		Object.FindObjectOfType<AchievementsButton>().achButton.onClick.Invoke();
		Say("the player watches a video for the second weapon");
		weaponVideo.onClick.Invoke();
		// The count is read from the weapon key plus "video", the key the tests expect to go up by
		// one per finished video.
		Say("second weapon videos watched: " + PlayerPrefs.GetInt("secondweaponvideo") + "; the player presses Play");
		Object.FindObjectOfType<ButtonScript>().GetComponent<Button>().onClick.Invoke();
		// The level loader is not among these scripts, so the engine loads the level for it.
		SceneManager.LoadScene(1);
		// Loading leaves Start for the first frame, so one second of frames runs the level's Start
		// calls before the bomb is touched.
		Engine.Run(1f);
		Say("a stickman walks into the bomb's blast, and the player shoots the bomb");
		Bomb bomb = Object.FindObjectOfType<Bomb>();
		// SendMessage calls OnTriggerEnter2D(stickman) on every script of the bomb's object that
		// declares it with one parameter; Main then destroys bomb.parents.StickMan, so this call
		// is expected to record the stickman there.
		bomb.gameObject.SendMessage("OnTriggerEnter2D", stickman);
		// The shooting code is not among these scripts either: the shot blows up the bomb and
		// what is in its blast.
		GameManager manager = Object.FindObjectOfType<GameManager>();
		// The two decrements and the Destroy calls act as the shot; Destroy only queues, so the
		// objects go at the end of the Frame that follows, before the panels are read.
		manager.currentShot--;
		manager.StickManCount--;
		Object.Destroy(bomb.parents.StickMan);
		Object.Destroy(bomb.gameObject);
		Engine.Frame(0.1f);
		InGameUI ui = Object.FindObjectOfType<InGameUI>();
		Say("stickmen left: " + manager.StickManCount + "; LevelComplete shown: " + ui.LevelComplete.activeSelf + "; GameOverUI shown: " + ui.GameOverUI.activeSelf);
		Say("the player opens the cage");
		// The cage's object is removed in the next Frame, which sends OnDisable to its script as
		// it goes.
		Object.Destroy(Object.FindObjectOfType<cage>().gameObject);
		Engine.Frame(0.1f);
		// Quit sends OnApplicationQuit to every script still present, and only after that is
		// "totaltime" read back.
		Application.Quit();
		Say("play time saved: " + PlayerPrefs.GetFloat("totaltime").ToString("0.0") + " s");
	}
}
