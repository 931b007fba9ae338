using UnityEngine;

/// <summary>
/// On the caged prisoner, whose object is tagged "Friend".
/// </summary>
public class PrisonerScript : MonoBehaviour
{
	public Animator anim;
}
