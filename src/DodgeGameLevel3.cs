/*
 * Spawns the third level's enemies under Enemys: four at the first four points after 2 seconds,
 * then a wave every 5 seconds from 7 seconds on. Waves grow with _count: the first two place 4
 * enemies, the next two 5 and every later one 6, at points drawn from
 * IndexRandomNum.GetRandom5(6).
 */
using UnityEngine;

public class DodgeGameLevel3 : MonoBehaviour
{
    [SerializeField] private GameObject[] _points;
    [SerializeField] private GameObject _enemy3;
    private int _count = 0;
    private GameObject _enemys;

    void Start()
    {
        _enemys = transform.Find("Enemys").gameObject;
        Invoke("StartSpecies", 2f);
        InvokeRepeating("Species1", 7f, 5f);
    }

    void StartSpecies()
    {
        for (int i = 0; i < 4; i++)
        {
            CreateEnemy3(_points[i].transform.position);
        }
    }

    void Species1()
    {
        // Later waves read six indices, so this array and _points need at least six entries.
        int[] areaNumbers = IndexRandomNum.GetRandom5(6);

        _count++;
        if (_count <= 2)
        {
            for (int i = 0; i < 4; i++)
            {
                CreateEnemy3(_points[areaNumbers[i]].transform.position);
            }
        }
        else if (_count <= 4)
        {
            for (int i = 0; i < 5; i++)
            {
                CreateEnemy3(_points[areaNumbers[i]].transform.position);
            }
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                CreateEnemy3(_points[areaNumbers[i]].transform.position);
            }
        }
    }

    private void CreateEnemy3(Vector3 point)
    {
        // Once Enemys is destroyed nothing more is created, though the repeating invoke keeps
        // firing.
        if (_enemys != null)
        {
            GameObject enemy3 = Instantiate(_enemy3);
            enemy3.transform.position = point;
            enemy3.transform.parent = _enemys.transform;
        }
    }

    void Update()
    {

    }
}
