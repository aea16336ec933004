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

        // Swings around the world origin at 100 degrees per second, reversing once within 1 degree
        // of 90 or 270, or past them.
        if (_angleZ > 89f && _angleZ < 180f)
        {
            _dir = -1;
        }
        else if (_angleZ > 180f && _angleZ < 271f)
        {
            _dir = 1;
        }
    }
}
