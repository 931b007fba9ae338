/*
 * Shows a rotating icon ad: each enable advances a counter kept on GoogleAnalyticsV4.instance,
 * wrapping to 0 at sprite.Length, and a click opens the URL at that same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconAd : MonoBehaviour {

	public GameObject me;
	public Image Ad;
	public Sprite[] sprite;
	public string[] URL;

	void OnEnable(){

		if (GoogleAnalyticsV4.instance == null){
			OnDisable ();
			return;
		}

		GoogleAnalyticsV4.instance.iconCount++;
		if (GoogleAnalyticsV4.instance.iconCount >= sprite.Length)
			GoogleAnalyticsV4.instance.iconCount = 0;

		Ad.sprite = sprite [GoogleAnalyticsV4.instance.iconCount];
		me.SetActive (true);
	}

	void OnDisable(){
		me.SetActive (false);
	}

	public void OnClick(){
		Application.OpenURL (URL [GoogleAnalyticsV4.instance.iconCount]);
	}
}
