/*
 * Passes contact actions to methods on the current Android activity. Each handler sets
 * Time.timeScale back to 1 so the game runs at normal speed again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_ContactUs : MonoBehaviour
{
    AndroidJavaObject ajc;
    // Use this for initialization
    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Gets the current Android activity through UnityPlayer. Both send methods call into this
        // object, so it has to be set before they run.
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SendEmail()
    {
        // Calls the activity's Java SendEmail method with an email address string.
        ajc.Call("SendEmail", "support@studio.example");
        Time.timeScale = 1f;
        //调Unity2Android的Java的 SendEmail方法
    }

    public void Back()
    {
        Time.timeScale = 1f;
    }

    public void SendQQ()
    {
        // Calls a second Java method on the activity with a fixed numeric string.
        ajc.Call("SendQQMsg",  "10000000");
        Time.timeScale = 1f;
    }
}
