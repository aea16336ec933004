/*
 * On a trigger hit, the rocket destroys the other object and itself, unless the other object is
 * named 爪子.
 */
using UnityEngine;

public class RocketCtrl : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name != "爪子")
        {
            Destroy(collision.gameObject);
            Destroy(this.gameObject);
        }
    }
}
