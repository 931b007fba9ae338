using UnityEngine;

/// <summary>
/// The level's counts, read by the bomb and the cage. The shooting code that sets them is not part
/// of this project.
/// </summary>
public class GameManager : MonoBehaviour
{
	public int StickManCount, currentShot;
}
