/*
 * A click is broadcast through the static buttonDown event, carrying the clicked object's name.
 * Each instance subscribes only while enabled.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class ButtonScript : MonoBehaviour
{

    // USE TO REFERENCE BUTTON CLICK

    public static EventHandler buttonDown;
    public static EventHandler buttonUp;
    int CurrentLevel;
    void OnEnable()
    {

        ButtonScript.buttonDown += this.onButtonDown;
    }

    void OnDisable()
    {
        ButtonScript.buttonDown -= this.onButtonDown;
    }

    void onButtonDown(System.Object obj, EventArgs args)
    {

        if (!this.gameObject.activeSelf)
        {
            return;
        }

        // obj is the name string sent by StartLevel; an instance continues only when that string
        // contains its own name.
        if (!obj.ToString().Contains(this.gameObject.name))
        {
            return;
        }

       
    }

    public void StartLevel()
    {
        // ON CLICK INVOKE THE EVENT

        ButtonScript.buttonDown(this.gameObject.name, null);
    }
}
