using UnityEngine;

/// <summary>
/// Holds which reward the next rewarded video gives: the button that offers a video sets
/// RewaredVideoCase, then calls adsmanager.Instance.showVideo().
/// </summary>
public class InAppPurchaseScript : MonoBehaviour
{
	public static InAppPurchaseScript Instance;
	public int RewaredVideoCase;

	void Awake()
	{
		Instance = this;
	}
}
