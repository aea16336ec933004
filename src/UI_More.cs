/*
 * Opens another app through the Android activity by package name, and sets Time.timeScale back to
 * 1 on both actions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class  UI_More: MonoBehaviour
{
    AndroidJavaObject ajc;
    // Use this for initialization
    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoToApp(string packageName)
    {
        Debug.Log("---------马上玩点击--------  " + packageName);
        // Calls the activity's RateUs with an empty first argument and the package name as the
        // second.
        ajc.Call("RateUs", string.Empty, packageName);
        Time.timeScale = 1f;
    }

    public void Back()
    {
        Time.timeScale = 1f;
    }
}
