/*
 * Runs a stationary enemy that fades in and, after _time seconds, plays a warning animation. If
 * that animation completes while the enemy is still alive and the game is unpaused, it plays its
 * attack and opens the retry UI with 3. Calling Shoot first marks it dead, removes its collider
 * and destroys the object once its Hit animation completes. The shared _isAlive flag is what lets
 * Shoot cancel the counterattack.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class DodgeGameEnemy3 : MonoBehaviour
{
    private UnityArmatureComponent _enemyDB;//DB组件
    [SerializeField] private float _time;//DB延迟
    private GameObject _child;
    private bool _isAlive = true;

    void Start()
    {
        _child = transform.GetChild(0).gameObject;
        _enemyDB = _child.GetComponent<UnityArmatureComponent>();

        // Fades the shadow and both eyes to full opacity over 2 seconds.
        _child.transform.Find("阴影").GetComponent<MeshRenderer>().material.DOFade(1f, 2f);
        _child.transform.Find("右眼").GetComponent<MeshRenderer>().material.DOFade(1f, 2f);
        _child.transform.Find("左眼").GetComponent<MeshRenderer>().material.DOFade(1f, 2f);

        Invoke("Warning", _time);
    }

    public void Shoot()
    {
        _isAlive = false;
        Debug.Log(_isAlive);
        Destroy(GetComponent<BoxCollider2D>());
        _enemyDB.animation.Play("Hit", 1);
        // OnDes unregisters this listener before destroying the object, so the armature's
        // completion fires it only once.
        _enemyDB.AddDBEventListener(EventObject.COMPLETE, OnDes);
    }

    private void OnDes(string type, EventObject eventObject)
    {
        _enemyDB.RemoveDBEventListener(EventObject.COMPLETE, OnDes);
        Destroy(gameObject);
    }

    void Warning()
    {
        if (_isAlive && Time.timeScale != 0)
        {
            _enemyDB.animation.Play("Warning", 1);

            _child.transform.Find("右眼").GetComponent<MeshRenderer>().material.DOFade(1f, 0.1f);
            _child.transform.Find("左眼").GetComponent<MeshRenderer>().material.DOFade(1f, 0.1f);
            _child.transform.Find("警告").GetComponent<MeshRenderer>().material.DOFade(1f, 0.1f);

            _enemyDB.AddDBEventListener(EventObject.COMPLETE, OnFightBack);
        }
    }

    private void OnFightBack(string type, EventObject eventObject)
    {
        if (_isAlive && Time.timeScale != 0)
        {
            // Unregisters before playing FightBack, so the completion of that animation does not
            // start this handler again.
            _enemyDB.RemoveDBEventListener(EventObject.COMPLETE, OnFightBack);

            _enemyDB.animation.Play("FightBack", 0);

            _child.transform.Find("右眼").GetComponent<MeshRenderer>().material.DOFade(1f, 0.1f);
            _child.transform.Find("左眼").GetComponent<MeshRenderer>().material.DOFade(1f, 0.1f);

            //失败UI
            GameObject.Find("Canvas").GetComponent<DodgeGameUI>().SetAgainUI(3);
            Debug.Log("失败");
        }
    }

    void Update()
    {

    }

}
