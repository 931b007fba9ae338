using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the menu's achievements button, whose object is tagged "AchButton".
/// </summary>
public class AchievementsButton : MonoBehaviour
{
	public Button achButton;
}
