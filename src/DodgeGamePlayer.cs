/*
 * Player for the dodge game. Dragging moves it under the pointer. A click on a DodgeGameEnemy3
 * draws a line from a fresh copy of _?line between the player and that enemy, then calls Shoot on
 * the enemy. Touching a DodgeGameEnemy1 or DodgeGameEnemy2 makes the DodgeGameUI on the object
 * named Canvas show the failure screen with code 1 or 2.
 */
using UnityEngine;

public class DodgeGamePlayer : MonoBehaviour
{
    [SerializeField] private GameObject _line;//射线

    void Update()
    {
        // Clicks are ignored while time is stopped, and SetAgainUI stops time on failure.
        if (Input.GetMouseButtonDown(0) && Time.timeScale != 0)
        {
            Collider2D coll = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (coll != null && coll.GetComponent<DodgeGameEnemy3>() != null)
            {
                LineRenderer line = Instantiate(_line).GetComponent<LineRenderer>();
                line.SetPosition(0, transform.position);
                line.SetPosition(1, coll.transform.position);
                coll.GetComponent<DodgeGameEnemy3>().Shoot();
            }
        }
    }

    void OnMouseDrag()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The player keeps its own z, because the converted pointer position carries the camera's
        // depth.
        pos.z = transform.position.z;
        transform.position = pos;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<DodgeGameEnemy1>() != null)
        {
            GameObject.Find("Canvas").GetComponent<DodgeGameUI>().SetAgainUI(1);
        }
        if (other.GetComponent<DodgeGameEnemy2>() != null)
        {
            GameObject.Find("Canvas").GetComponent<DodgeGameUI>().SetAgainUI(2);
        }
    }
}
