/*
 * Stores the target scene name and switches to the "SceneLoading" scene, where SceneLoadingCtrl
 * reads that name and loads it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : SingletonNormal<SceneMgr>
{
    public string SceneName;

    //加载下一个场景
    public void LoadNextScene(string sceneName)
    {
        // Stops every coroutine on the shared WaitToDoSomething object before the scene changes.
        SingletonMono<WaitToDoSomething>.Instance.StopAllCoroutines();
        SceneName = sceneName;
        SceneManager.LoadScene("SceneLoading");
    }
}
