using DG.Tweening;
using DragonBones;
using UnityEngine;

public class Test1 : MonoBehaviour
{

    private float _angleZ;
    private float _dir = 1;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.RotateAround(Vector3.zero, new Vector3(0, 0, _dir), Time.deltaTime * 100f);

        _angleZ = this.transform.eulerAngles.z;

        // Swings around the world origin at 100 degrees per second, reversing within 1 degree of
        // 90 and 270.
        if (Mathf.Abs(_angleZ - 90) < 1f)
        {
            _dir = -1;
        }
        else if (Mathf.Abs(_angleZ - 270) < 1f)
        {
            _dir = 1;
        }
    }
}
