/*
 * Shows a looping loading animation while the scene named in SceneMgr.SceneName loads in the
 * background. Activation is held back while the load runs. Once Unity reports 0.9 progress, Update
 * counts _curProgress up one per frame to 100, then lets the scene activate and hides the
 * animation.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using DragonBones;

public class SceneLoadingCtrl : MonoBehaviour
{
    [SerializeField]
    private UnityArmatureComponent _bone;
    private AsyncOperation _async;
    private int _curProgress;

    private void Start()
    {
        StartCoroutine(LoadingScene());

        _bone.gameObject.SetActive(true);
    }

    private IEnumerator LoadingScene()
    {
        // Moving this object to the last sibling slot makes it draw above the other UI under the
        // same parent.
        transform.SetAsLastSibling();

        string nextScene = SingletonNormal<SceneMgr>.Instance.SceneName;

        if (string.IsNullOrEmpty(nextScene))
        {
            // With no scene name, nothing starts loading and _async stays unset.
            yield break;
        }
        _async = SceneManager.LoadSceneAsync(nextScene);
        // While activation is disallowed, Unity stops the load at 0.9 progress, which is why
        // Update treats 0.9 as finished.
        _async.allowSceneActivation = false;

        _bone.animation.Play("Jump",-1);

        yield return _async;
    }

    private void Update()
    {
        int target = 0;
        if (_async.progress < 0.9f)
        {
            target = (int)_async.progress * 100;
        }
        else
        {
            target = 100;		//读条直接放满了

            // One step per frame means at least 100 frames after the 0.9 mark; at 60 fps that is
            // about 1.7 seconds.
            if (_curProgress < target)
            {
                _curProgress++;
            }
            else
            {
                _async.allowSceneActivation = true;
                _bone.gameObject.SetActive(false);
            }
        }
    }
}
