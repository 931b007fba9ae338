using System;
using UnityEngine;

/// <summary>
/// The level's panels, shown as the level ends, and the level's rewarded-video rewards.
/// </summary>
public class InGameUI : MonoBehaviour
{
	// True while the cage is closed.
	public static bool baars;

	public GameObject GameOverUI, LevelComplete;

	void OnEnable()
	{
		GameEvents.OnGameOver += ShowGameOver;
		GameEvents.OnGameComplete += ShowLevelComplete;
	}

	void OnDisable()
	{
		GameEvents.OnGameOver -= ShowGameOver;
		GameEvents.OnGameComplete -= ShowLevelComplete;
	}

	void ShowGameOver(System.Object obj, EventArgs args)
	{
		GameOverUI.SetActive(true);
	}

	void ShowLevelComplete(System.Object obj, EventArgs args)
	{
		LevelComplete.SetActive(true);
	}

	// The level's 50 coins.
	public void Reward()
	{
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 50);
	}

	// The level's 50 coins, doubled.
	public void rewardDoubleCoins()
	{
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
	}

	// Three more shots, and play goes on.
	public void rewardbullets()
	{
		FindObjectOfType<GameManager>().currentShot += 3;
		GameOverUI.SetActive(false);
	}
}
