/*
 * Enemy laser: every time it is enabled it falls straight down at velocidad, and it deactivates
 * itself on a "pared2" trigger or when it hits a Player whose Animator is neither invulnerable nor
 * dying.
 */
using UnityEngine;

public class laser2 : MonoBehaviour
{
    [SerializeField]
    private float velocidad = 5f;
    [SerializeField]
    private Rigidbody2D rigidbody2d;
    private Animator ANPlayer;
    private void OnEnable()
    {
        rigidbody2d.velocity = new Vector3(0,-velocidad,0);
    }   
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("pared2"))
        {
            gameObject.SetActive(false);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player")) {
            // ANPlayer is fetched only for Player collisions, and the check below reads it only
            // after the tag test has passed.
            ANPlayer = collision.gameObject.GetComponent<Animator>();
        }

        if (collision.gameObject.CompareTag("Player") && 
            ANPlayer.GetBool("invulnerable") == false &&
            ANPlayer.GetBool("isDie") == false)
        {
            gameObject.SetActive(false);
        }  
    }
}
