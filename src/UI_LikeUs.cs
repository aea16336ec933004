/*
 * Sends the player's rating choice to the Android activity and sets time back to normal speed
 * either way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_LikeUs : MonoBehaviour
{
    AndroidJavaObject ajc;

    // Use this for initialization
    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void LikeUs()
    {
        // Calls the Java method RateMe on the activity with an empty string.
        ajc.Call("RateMe",string.Empty);
        Time.timeScale = 1f;
    }

    public void DontLikeUs()
    {
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
