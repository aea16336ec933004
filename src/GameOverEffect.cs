/*
 * Plays end-of-level particle effects when MessageCenter sends the ShowEffect message, then
 * changes scene. A true first value plays the fourth prefab's effect and false the third's, each
 * with a sound. A non-empty Key loads that scene three seconds later through WaitToDoSomething.
 * Other helpers launch physics-driven particles from _points in alternating directions, either all
 * at once or one at a time with a delay.
 */
using System.Collections;
using UnityEngine;

public class GameOverEffect : MonoBehaviour
{
    [SerializeField] private GameObject[] _prePsArr;
    [SerializeField] private Transform[] _points;
    private static GameOverEffect _instance;

    void Awake()
    {
        // Survives scene loads so the effect and the delayed scene change below still finish after
        // the level unloads. A copy from a scene loaded again gives way to the kept one.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);

        MessageCenter.AddMsgListener("ShowEffect", OnShowEffect);
    }

    private void OnDestroy()
    {
        // Unregisters so that a destroyed instance is not called by a later ShowEffect.
        MessageCenter.RemoveMsgListener("ShowEffect", OnShowEffect);
    }

    private void OnShowEffect(MessageEntity msgEntity)
    {
        if (msgEntity != null && msgEntity.Value != null)
        {
            // The first element must be a boxed bool for this cast.
            var value = (bool)msgEntity.Value[0];
            if (value)
            {
                PlayEffect5();
            }
            else
            {
                PlayEffect4();
            }
        }

        if (msgEntity != null && !string.IsNullOrEmpty(msgEntity.Key))
        {
            // The lambda captures msgEntity, so its Key is read when the 3 second timer fires.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(3f, () =>
             {
                 SceneMgr.Instance.LoadNextScene(msgEntity.Key);
             });
        }
    }

    private void PlayEffect1()
    {
        Debug.Log("粒子特效1音效");
        Singleton<AudioManager>.Instance.PlayEffect("闪亮1");

        // Uses the second prefab; the other single-shot effects use indices 2 and 3.
        GameObject go = Instantiate(_prePsArr[1]);

        go.GetComponent<ParticleSystem>().Play();
    }

    private void PlayEffect2(bool isExplosion = true)
    {
        Debug.Log("粒子特效2音效");
        Singleton<AudioManager>.Instance.PlayEffect("完成");
        // One prefab per point, each pushed with a random force times 6; e.g. powX 40 and powY 120
        // give (240, 720). Even i goes right and odd i goes left.
        for (var i = 0; i < _points.Length; i++)
        {
            GameObject go = Instantiate(_prePsArr[0]);
            go.transform.position = _points[i].position;
            if (!isExplosion)
                go.GetComponent<BoxCollider2D>().enabled = false;
            float powX = Random.Range(30f, 50f);
            float powY = Random.Range(100f, 150f);
            if ((i + 1) % 2 == 0)
            {
                go.GetComponent<Rigidbody2D>().AddForce(new Vector2(-powX, powY) * 6);
            }
            else
            {
                go.GetComponent<Rigidbody2D>().AddForce(new Vector2(powX, powY) * 6);
            }
        }
    }

    private void StartPlayEffect3(int times,float delayTime)
    {
        StartCoroutine(PlayEffect3(times,delayTime));
    }

    private IEnumerator PlayEffect3(int times,float delayTime)
    {
        // times must not exceed _points.Length, since i indexes _points directly; the delay
        // follows every spawn, including the last.
        for (var i = 0; i < times; i++)
        {
            GameObject goPs = Instantiate(_prePsArr[0]);
            goPs.transform.position = _points[i].position;
            goPs.GetComponent<BoxCollider2D>().enabled = false;
            float powX = Random.Range(30f, 50f);
            float powY = Random.Range(100f, 150f);
            if ((i + 1) % 2 == 0)
            {
                goPs.GetComponent<Rigidbody2D>().AddForce(new Vector2(-powX, powY) * 6);
            }
            else
            {
                goPs.GetComponent<Rigidbody2D>().AddForce(new Vector2(powX, powY) * 6);
            }
            yield return new WaitForSeconds(delayTime);
        }
    }

    private void PlayEffect4()
    {
        Debug.Log("粒子特效4音效");
        Singleton<AudioManager>.Instance.PlayEffect("闪亮1");

        GameObject go = Instantiate(_prePsArr[2]);

        go.GetComponent<ParticleSystem>().Play();
    }

    private void PlayEffect5()
    {
        Debug.Log("粒子特效5音效");
        Singleton<AudioManager>.Instance.PlayEffect("闪亮1");

        GameObject go = Instantiate(_prePsArr[3]);

        go.GetComponent<ParticleSystem>().Play();
    }
}
