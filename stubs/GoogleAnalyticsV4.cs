// Stand-in for the Google Analytics plug-in's object (GoogleAnalyticsV4): it sends nothing; it
// holds the shared instance and the icon counter that IconAd uses.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public static GoogleAnalyticsV4 instance;
	public int iconCount;

	void Awake()
	{
		instance = this;
	}
}
