using UnityEngine;

/// <summary>
/// The building: walls grow a step ahead of the player up to the end, with faults when set, and
/// delivered hazards fall.
/// </summary>
public class HighRisersBG : MonoBehaviour
{
    [SerializeField] private GameObject _wall;//墙
    [SerializeField] private GameObject _fault;//断层
    [SerializeField] private GameObject _drop;//掉落物
    [SerializeField] private Transform _drops;//掉落物父物体
    [SerializeField] private Transform _top;//楼顶
    [SerializeField] private float _step = 10;//每段墙高度
    [SerializeField] private float _dropSpeed = 5;//掉落速度
    private float _length;//背景长度
    private float _end;//终点高度
    private bool _isFault;//是否有断层

    void Update()
    {
        // Every child falls _dropSpeed units a second. Each is destroyed 5 s after Delivery.
        for (int i = 0; i < _drops.childCount; i++)
        {
            _drops.GetChild(i).Translate(0, -_dropSpeed * Time.deltaTime, 0);
        }
    }

    public void Delivery(Vector3 playerPos, int x)
    {
        GameObject go = Instantiate(_drop, _drops);
        // The drop spawns one step above the player, in lane x.
        go.transform.position = new Vector3(x, playerPos.y + _step, 0);
        Destroy(go, 5f);
    }

    public void AddLength(bool isAdd, float playerY)
    {
        // Builds until the wall reaches _end or one step past the player. With step 10 and playerY
        // 12, it builds at 0, 10 and 20 and stops at _length 30. While _end is still 0, nothing is
        // built.
        while (isAdd && _length < _end && _length < playerY + _step)
        {
            Instantiate(_wall, transform).transform.position = new Vector3(0, _length, 0);
            if (_isFault)
            {
                // Integer Random.Range excludes its max, so the fault sits in a lane from -2 to 2,
                // halfway up the segment.
                Instantiate(_fault, transform).transform.position = new Vector3(Random.Range(-2, 3), _length + _step / 2, 0);
            }
            _length += _step;
        }
    }

    public void SetEnd(float y)
    {
        _end = y;
        _top.position = new Vector3(0, y, 0);
    }

    public void SetFault(bool isFault)
    {
        _isFault = isFault;
    }
}
