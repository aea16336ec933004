/*
 * Spawns bomb enemies for the second level under Enemys, each fading in. SetSpecies(1) creates a
 * wave of three charging enemies at random points every 5 seconds, starting after 2 seconds.
 * SetSpecies(2) creates one bouncing enemy 2 units right of point 0, then a random charging enemy
 * every 4 seconds. Each wave resets the flag, so through PlayAudio only the first charging enemy
 * plays the move sound.
 */
using DG.Tweening;
using UnityEngine;

public class DodgeGameLevel2 : MonoBehaviour
{
    private int _ran;
    [SerializeField] private Transform[] _point;
    [SerializeField] private GameObject _enemy2;
    private GameObject _enemys;
    bool _playaudiobool = true;

    void Start()
    {
        _enemys = transform.Find("Enemys").gameObject;
    }

    public void PlayAudio()
    {
        if (_playaudiobool)
        {
            _playaudiobool = false;
            Singleton<AudioManager>.Instance.PlayEffect("move");
        }
    }

    public void SetSpecies(int index)
    {
        if (index == 1)
        {
            InvokeRepeating("Species1", 2f, 5f);
        }
        if (index == 2)
        {
            Invoke("Species2", 2f);
        }
    }

    private void Species1()
    {
        // Waves stop once Enemys is destroyed, since Unity's null check reports destroyed objects
        // as null.
        if (Time.timeScale != 0 && _enemys != null)
        {
            _playaudiobool = true;
            int[] ranIndex;
            ranIndex = IndexRandomNum.GetRandom(3);

            // The third enemy adds 3 to its index, so with indices 0 to 2 it comes from the second
            // group of points, points 3 to 5.
            CreateEnemy2(_point[ranIndex[0]], 1);
            CreateEnemy2(_point[ranIndex[1]], 1);
            CreateEnemy2(_point[ranIndex[2] + 3], 1);
        }
    }

    private void Species2()
    {
        _playaudiobool = true;
        // The offset is undone right after the spawn, so the shared spawn Transform is left
        // unchanged for later calls.
        _point[0].position += new Vector3(2f, 0, 0);

        CreateEnemy2(_point[0], 0);

        _point[0].position -= new Vector3(2f, 0, 0);

        InvokeRepeating("species2", 5f, 4f);
    }

    private void species2()
    {
        // The integer Random.Range excludes 5, so only points 0 to 4 are used.
        CreateEnemy2(_point[Random.Range(0, 5)], 1);
    }

    private void CreateEnemy2(Transform point, int species)
    {
        if (_enemys != null)
        {
            GameObject enemy2 = Instantiate(_enemy2);
            enemy2.GetComponent<DodgeGameEnemy2>().SetSpecies(species);
            enemy2.transform.position = point.position;
            enemy2.transform.parent = _enemys.transform;

            Transform child = enemy2.transform.GetChild(0);

            child.Find("块主体").GetComponent<MeshRenderer>().material.DOFade(1f, 2f);
            child.Find("炸弹阴影").GetComponent<MeshRenderer>().material.DOFade(1f, 2f);
        }
    }

    void Update()
    {

    }
}
