/*
 * Moves one spawned bomb enemy in one of two patterns, chosen by _species and set through
 * SetSpecies. Species 0 bounces inside a box and turns its collider on and off on a 15 second
 * cycle. Species 1 waits, then plays a hit animation, asks the level two parents up to play a
 * sound, and slides sideways. Either kind is destroyed once |x| passes 15.
 */
using DragonBones;
using UnityEngine;

public class DodgeGameEnemy2 : MonoBehaviour
{
    private bool _isStart = true;
    [SerializeField] private int _species;
    private float _speedX;
    private float _speedY;
    private bool _isDBplay = true;//DB动画

    private UnityArmatureComponent _enemyDB;

    private float _time = 6f;//时间控制
    private float _colltime;

    void Start()
    {
        _speedY = 4f;
        // Picks the horizontal direction toward the centre: spawned on the left (local x < 0) it
        // moves right at 2, otherwise left at -2.
        if (transform.localPosition.x < 0f)
        {
            _speedX = 2f;
        }
        else
        {
            _speedX = -2f;
        }
        _enemyDB = transform.GetChild(0).GetComponent<UnityArmatureComponent>();
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (Time.timeScale != 0 && _isStart)
        {
            if (Mathf.Abs(transform.position.x) > 15)
            {
                Destroy(gameObject);
            }

            if (_species == 0)
            {
                // Collider cycle: on from 5 s, off from 8 s, timer reset at 15 s; e.g. at 9 s the
                // box is off. Outside those windows the collider keeps its last state.
                _colltime += Time.deltaTime;
                if (_colltime >= 5f && _colltime < 6f)
                {
                    GetComponent<BoxCollider2D>().enabled = true;
                }
                if (_colltime >= 8f && _colltime < 15f)
                {
                    GetComponent<BoxCollider2D>().enabled = false;
                }
                if (_colltime >= 15f)
                {
                    _colltime = 0f;
                }
                // Vertical speed flips once local y leaves the range from -2.5 up to 2, and
                // horizontal speed flips once |local x| passes 4.
                if (transform.localPosition.y >= 2 || transform.localPosition.y < -2.5f)
                {
                    _speedY *= -1;
                }
                transform.position += new Vector3(0f, 1f, 0f) * _speedY * Time.deltaTime;
                if (Mathf.Abs(transform.localPosition.x) > 4)
                {
                    _speedX *= -1;
                }
                transform.position += new Vector3(1f, 0f, 0f) * _speedX * Time.deltaTime;//x轴
            }

            if (_species == 1)
            {
                // _time starts at 6 and falls at twice the frame time, so the charge begins after
                // 3 seconds.
                _time -= Time.deltaTime * 2f;
                if (_time <= 0)
                {
                    // _isDBplay makes the sound request and the Hit2 animation happen once. After
                    // that the enemy moves at 4 times _speedX, i.e. 8 units per second.
                    if (_isDBplay)
                    {
                        // Needs the hierarchy DodgeGameLevel2 > Enemys > this enemy, which
                        // DodgeGameLevel2.CreateEnemy2 builds.
                        transform.parent.parent.GetComponent<DodgeGameLevel2>().PlayAudio();
                        _isDBplay = false;
                        _enemyDB.animation.Play("Hit2", 0);
                    }
                    transform.position += new Vector3(4f, 0f, 0f) * Time.deltaTime * _speedX;//x轴
                }
            }
        }
    }

    public void SetSpecies(int species)
    {
        _species = species;
    }
}
