using UnityEngine;

/// <summary>
/// Keeps the stickman and the box last caught in its bomb's blast.
/// </summary>
public class ParentBomb : MonoBehaviour
{
	public GameObject StickMan, Boxes;
}
