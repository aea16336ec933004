/*
 * Drives a bouncing, spinning enemy: each unpaused frame it spins in step with its horizontal
 * speed, moves along x, turns back past |x| 5 once it has entered the inner band, and loses upward
 * speed at 25 units per second squared while above y 0. When its local y drops below 0 it
 * relaunches at full upward speed and plays a landing sound, while a shadow object follows its x.
 */
using UnityEngine;
public class DodgeGameEnemy1 : MonoBehaviour
{ 
    //赋值属性
    [SerializeField] private float _moveXspeed = 3f;
    [SerializeField] private float _moveYspeedmax = 10f;

    //不赋值
    private float _rotationAngle = 0f;
    private float _moveYspeed;
    [SerializeField] private GameObject _shadow;
    private bool _isStart = false;
    private Vector3 _shadowPos;

    //开始
    void Start()
    {
        _moveYspeed = _moveYspeedmax;
    }

    void Shadow()
    {
        // Copies only x, so the shadow keeps its own height while tracking the enemy sideways.
        _shadowPos = _shadow.transform.position;
        _shadowPos.x = transform.position.x;
        _shadow.transform.position = _shadowPos;
    }

    void Update()
    {
        if (Time.timeScale != 0)
        {
            Shadow();//阴影

            // _isStart stays false until the enemy first comes within |x| < 5, so one spawned
            // outside the band is not turned back before it enters.
            if(Mathf.Abs(transform.position.x) < 5)
            {
                _isStart = true;
            }

            // Adds the signed x speed each frame, so the spin direction follows the travel
            // direction.
            _rotationAngle += _moveXspeed;
            transform.rotation = Quaternion.Euler(0f, 0f, -_rotationAngle);

            transform.position += new Vector3(1f, 0f, 0f) * Time.deltaTime * _moveXspeed;//x轴

            if (Mathf.Abs(transform.position.x) > 5 && _isStart)
            {
                _moveXspeed *= -1;//x轴移动点
            }

            if (transform.position.y > 0)
            {
                _moveYspeed -= Time.deltaTime * 25;//y轴
            }

            // On landing the speed resets to _moveYspeedmax, e.g. 10, which then drops by 25 per
            // second, so the enemy rises for about 0.4 s before falling again.
            if (transform.localPosition.y < 0)
            {
                Singleton<AudioManager>.Instance.PlayEffect("land");
                _moveYspeed = _moveYspeedmax;
            }

            transform.position += new Vector3(0f, 1f, 0f) * Time.deltaTime * _moveYspeed;//y轴
        }
    }
}
