using UnityEngine;

/// <summary>
/// The menu's rewarded-video rewards and the weapons that videos unlock.
/// </summary>
public class MainMenu : MonoBehaviour
{
	// The keys of the weapons that videos unlock, in the order of weaponLocks.
	static readonly string[] weapons = { "secondweapon", "thirdweapon", "fifthweapon", "seventhweapon", "ninethweapon" };

	public GameObject videoPanel;
	public GameObject[] weaponLocks;

	public void Rewardcoins()
	{
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
	}

	public void HasViewed()
	{
		videoPanel.SetActive(false);
	}

	public void Rewardsecondwaepon()
	{
		PlayerPrefs.SetInt("secondweapon", 1);
	}

	public void Rewardthirdwaepon()
	{
		PlayerPrefs.SetInt("thirdweapon", 1);
	}

	public void RewardFifthwaepon()
	{
		PlayerPrefs.SetInt("fifthweapon", 1);
	}

	public void RewardSeventhwaepon()
	{
		PlayerPrefs.SetInt("seventhweapon", 1);
	}

	public void RewardNinethwaepon()
	{
		PlayerPrefs.SetInt("ninethweapon", 1);
	}

	// Each lock shows only while its weapon is locked.
	public void LoadWeaponrySystem()
	{
		for (int i = 0; i < weapons.Length; i++)
		{
			weaponLocks[i].SetActive(PlayerPrefs.GetInt(weapons[i]) != 1);
		}
	}
}
