/*
 * Player laser: every time it is enabled it moves straight up at velocidad, and it deactivates
 * itself on touching a "pared" or "laser2" trigger, so the pool can hand it out again.
 */
using UnityEngine;

public class laser1 : MonoBehaviour
{
    [SerializeField]
    private float velocidad = 5f;
    [SerializeField]
    private Rigidbody2D rigidbody2d;
    private void OnEnable()
    {
        rigidbody2d.velocity = Vector2.up * velocidad;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("pared") || collision.gameObject.CompareTag("laser2"))
        {
            gameObject.SetActive(false);
        }
    }


}
