/*
 * Ends a level with a victory sequence. Victory plays an explosion sound, makes each enemy under
 * Enemys play Hit with a particle effect, disables the player's collider and waits for the
 * animations. Each finished Hit calls OnDes, which destroys the Enemys container and schedules the
 * next-level UI one second later. With no enemies left, Victory schedules it directly.
 */
using DragonBones;
using UnityEngine;

public class DodgeGameLevel : MonoBehaviour
{
    private GameObject _player;
    private GameObject _enemys;
    private GameObject _child;
    [SerializeField] private GameObject _texiao;//DB特效
    float time;//时间控制

    void Start()
    {
        // Both children must exist under these names when Start runs, because Victory uses them.
        _player = transform.Find("Player").gameObject;//不能删除
        _enemys = transform.Find("Enemys").gameObject;
    }

    public void Victory()
    {
        time = 1f;//时间控制DB特效延迟时间
        Singleton<AudioManager>.Instance.PlayEffect("explode");

        if (_enemys.transform.childCount == 0)
        {
            Invoke("SetnextUI", 1f);
            Destroy(_enemys);
        }
        // Every enemy left, the last one too, plays Hit with the effect.
        for (int i = 0; i < _enemys.transform.childCount; i++)
        {
            GameObject go = _enemys.transform.GetChild(i).gameObject;

            // Enemy3 also gets Shoot, which clears its _isAlive flag so its counterattack cannot
            // fire, and starts its own destroy-on-complete.
            if (go.GetComponent<DodgeGameEnemy3>() != null)
            {
                go.GetComponent<DodgeGameEnemy3>().Shoot();
            }

            _child = go.transform.GetChild(0).gameObject;
            _child.GetComponent<UnityArmatureComponent>().animation.Play("Hit", 1);
            // Turning off the player's collider means it no longer collides while the win plays
            // out.
            _player.GetComponent<CircleCollider2D>().enabled = false;
            _child.GetComponent<UnityArmatureComponent>().AddDBEventListener(EventObject.COMPLETE, OnDes);
            ////特效
            GameObject goDB = Instantiate(_texiao);
            goDB.transform.position = _child.transform.position;
            goDB.GetComponent<ParticleSystem>().Play();
        }
    }

    private void OnDes(string type, EventObject eventObject)
    {
        // Each enemy's finished animation calls this; the last call's SetnextUI replaces any queued.
        CancelInvoke("SetnextUI");
        Invoke("SetnextUI", 1f);
        Destroy(_enemys);
    }

    private void SetnextUI()
    {
        Singleton<AudioManager>.Instance.PlayEffect("win");
        //下个关卡ui
        GameObject.Find("Canvas").GetComponent<DodgeGameUI>().SetnextUI();
    }
}
