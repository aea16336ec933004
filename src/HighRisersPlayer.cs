/*
 * Moves the climber in the high-rise game. While a run is on and the pointer is held away from the
 * UI, it follows the pointer's x, clamped to -2..2, and climbs at _speed up to _limit, sending the
 * height to HighRisersManager each frame. SetDrop must run before SetPlayerSpeed starts a run,
 * because _limit starts at 0 and would end the run at once.
 */
using UnityEngine;

/// <summary>
/// Climbs while the pointer is held, following its x; a hazard or fault it touches ends the run.
/// </summary>
public class HighRisersPlayer : MonoBehaviour
{
    private float _speed;//攀爬速度
    private bool _isRun;//是否在游戏中
    private bool _isDrop;//是否有掉落物
    private float _dropValue;//每隔多高掉落一次
    private float _nextDrop;//下次掉落高度
    private float _limit;//终点高度

    void Update()
    {
        if (_isRun && Input.GetMouseButton(0) && !CheckClickUIObj.CheckIsClickUIObj())
        {
            float x = Mathf.Clamp(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, -2, 2);
            // y is capped at _limit, so reaching it exactly triggers the end check below.
            float y = Mathf.Min(transform.position.y + _speed * Time.deltaTime, _limit);
            transform.position = new Vector3(x, y, 0);
            HighRisersManager.Instance.SetHighText(y);
            HighRisersManager.Instance.AddBGLength(y);
            // Drops are spaced _dropValue apart, starting at that height: a value of 20 drops at
            // 20, 40, 60 and so on, at a random x from -2 to 2.
            if (_isDrop && y >= _nextDrop)
            {
                _nextDrop += _dropValue;
                HighRisersManager.Instance.Delivery(transform.position, Random.Range(-2, 3));
            }
            if (y >= _limit)
            {
                _isRun = false;
                HighRisersManager.Instance.SetNext();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the first touch during a run counts. The touched object is destroyed and the
        // manager's SetReturn is called.
        if (_isRun)
        {
            _isRun = false;
            Destroy(other.gameObject);
            HighRisersManager.Instance.SetReturn();
        }
    }

    /// <summary>
    /// Resumes the run and keeps the speed, drop spacing and limit already set.
    /// </summary>
    public void Continue()
    {
        _isRun = true;
    }

    public void SetDrop(bool isDrop, float value, float limit)
    {
        _isDrop = isDrop;
        _dropValue = value;
        _nextDrop = value;
        _limit = limit;
    }

    public void SetPlayerSpeed(float speed)
    {
        _speed = speed;
        _isRun = true;
    }
}
