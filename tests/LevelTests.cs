/*
 * Loads the level scene and checks what ends it: bomb trigger tracking, removing the bomb or cage,
 * and a game over that repeats until bullets are rewarded. LoadLevel fills manager and ui and sets
 * each case's counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
	GameManager manager;
	InGameUI ui;

	void LoadLevel(int stickmen, int shots)
	{
		SceneManager.LoadScene(1);
		// One frame brings the scene up before the lookups, and the counts are set afterwards so
		// the case's values replace the scene's own.
		Engine.Frame(0.1f);
		manager = Object.FindObjectOfType<GameManager>();
		ui = Object.FindObjectOfType<InGameUI>();
		manager.StickManCount = stickmen;
		manager.currentShot = shots;
	}

	[Fact]
	public void BombKeepsWhatIsInItsBlastByName()
	{
		LoadLevel(1, 3);
		Bomb bomb = Object.FindObjectOfType<Bomb>();
		// The bomb sorts by name: "Stickman (2)" fills StickMan, "WoodBox" fills Boxes, and "Rock"
		// fills neither, so the rock's exit must clear nothing.
		GameObject stickman = new GameObject("Stickman (2)"), box = new GameObject("WoodBox"), rock = new GameObject("Rock");
		foreach (GameObject incoming in new[] { stickman, box, rock })
			bomb.gameObject.SendMessage("OnTriggerEnter2D", incoming.AddComponent<Collider2D>());
		Assert.Same(stickman, bomb.parents.StickMan);
		Assert.Same(box, bomb.parents.Boxes);
		bomb.gameObject.SendMessage("OnTriggerExit2D", rock.GetComponent<Collider2D>());
		bomb.gameObject.SendMessage("OnTriggerExit2D", stickman.GetComponent<Collider2D>());
		Assert.Null(bomb.parents.StickMan);
		Assert.Same(box, bomb.parents.Boxes);
		bomb.gameObject.SendMessage("OnTriggerExit2D", box.GetComponent<Collider2D>());
		Assert.Null(bomb.parents.Boxes);
	}

	/// <summary>
	/// The rows read: a stickman left with no shots is game over, no stickmen left is complete, and
	/// shots remaining show neither panel.
	/// </summary>
	[Theory]
	[InlineData(1, 0, true, false)]
	[InlineData(0, 0, false, true)]
	[InlineData(1, 2, false, false)]
	public void RemovingTheBombEndsTheLevel(int stickmen, int shots, bool gameOver, bool complete)
	{
		LoadLevel(stickmen, shots);
		Object.DestroyImmediate(Object.FindObjectOfType<Bomb>().gameObject);
		Assert.Equal(gameOver, ui.GameOverUI.activeSelf);
		Assert.Equal(complete, ui.LevelComplete.activeSelf);
	}

	[Theory]
	[InlineData(1, 0, true)]
	[InlineData(0, 1, false)]
	public void OpeningTheCageFreesThePrisoner(int sound, int stickmen, bool complete)
	{
		PlayerPrefs.SetInt("sound", sound);
		LoadLevel(stickmen, 2);
		// Destroy is deferred, so the frame below is what lets the cage's removal take effect.
		Object.Destroy(Object.FindObjectOfType<cage>().gameObject);
		Engine.Frame(0.1f);
		string condition = log.Single(l => l.StartsWith("Prisoner Animator: Condition = "));
		Assert.InRange(int.Parse(condition.Split(' ').Last()), 0, 3);
		Assert.Equal(1, Count("Prisoner Animator: trigger Freedom"));
		Assert.Equal(sound == 1, log.Contains("prisonbreak plays"));
		Assert.Equal(complete, ui.LevelComplete.activeSelf);
		Assert.False(InGameUI.baars);
	}

	[Fact]
	public void ClosedCageWithNoShotsIsGameOverEveryFrameUntilBulletsAreRewarded()
	{
		LoadLevel(1, 0);
		Engine.Frame(0.1f);
		Assert.True(ui.GameOverUI.activeSelf);
		// Hiding the panel by hand shows it comes back on the next frame while the cage stays
		// closed with no shots.
		ui.GameOverUI.SetActive(false);
		Engine.Frame(0.1f);
		Assert.True(ui.GameOverUI.activeSelf);
		ui.rewardbullets();
		Engine.Frame(0.1f);
		Assert.Equal(3, manager.currentShot);
		Assert.False(ui.GameOverUI.activeSelf);
	}
}
