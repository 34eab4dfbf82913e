/*
 * Player ship. Update reads horizontal input, fires pooled lasers on a cooldown, runs the
 * invulnerability window after a hit, and destroys the ship when DestroyGameOvject is set, while
 * FixedUpdate moves the Rigidbody2D. A laser2 trigger takes a life and starts about 3 seconds of
 * invulnerability. The Animator bools invulnerable and isDie, which laser2 reads, report this
 * state. reloadEscena restarts the current scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class nave : MonoBehaviour
{
    [Header("Velocidad")]
    [SerializeField]
    private float velocidad;

    [HideInInspector]
    private int vidas = 3;

    [Header("Laser")]
    [SerializeField]
    private float TiempoEsperaLaser;
    private float timer1;
    private float timer2;
    [SerializeField]
    private float laserOffset = 0.5f;
    
    [SerializeField]
    private GameObject laserPrefab;
    
    [Header("Components")]
    [SerializeField]
    private Rigidbody2D rigidbody2d;
    [SerializeField]
    private Animator animator;
    public bool DestroyGameOvject;

    private float Horizintal;

    [Header("Otros")]
    [HideInInspector]
    private bool recibirDaño = true;

    private void Update()
    {
        Horizintal = Input.GetAxis("Horizontal");    
        Shoot();
        RecibirDaño();
        DestroyGameObject();

        // Hits need vidas > 0, so lives stop at zero, and from then on these flags are set again
        // every frame.
        if (vidas == 0)
        {
            animator.SetBool("invulnerable", false);
            animator.SetBool("isDie", true);
        }
    }
    private void FixedUpdate()
    {
        Move();
    }
    private void Move()
    {
        // Movement per physics step is axis times speed times the fixed step, e.g. axis 1,
        // velocidad 5 and 0.02 s move 0.1 units.
        Vector2 positionToMove =  new Vector2(Horizintal,0) * velocidad * Time.fixedDeltaTime;

        rigidbody2d.MovePosition(rigidbody2d.position+positionToMove);

        // The direction animation switches only while the matching D or A key is held, so other
        // input on the axis moves the ship without changing it.
        switch (Horizintal)
        {
            case > 0:
                {
                    if (Input.GetKey(KeyCode.D))
                    {
                        animator.SetBool("moveingleft", false);
                        animator.SetBool("movingright", true);
                    }
                    break;
                }
            case < 0:
                {
                    if (Input.GetKey(KeyCode.A))
                    {
                        animator.SetBool("movingright", false);
                        animator.SetBool("moveingleft", true);
                    }
                    break;
                }
        }
        
        if(Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.A))
        {
            animator.SetBool("moveingleft", false);
            animator.SetBool("movingright", false);
        }
    }
    private void Shoot()
    {
        timer1 += Time.deltaTime;
        // timer1 resets only when a shot fires, so holding Fire1 shoots at most once every
        // TiempoEsperaLaser seconds.
        if (Input.GetButton("Fire1") && timer1 > TiempoEsperaLaser)
        {
            laserPool1.Instance.RequestLaser().transform.position = transform.position + Vector3.up * laserOffset;
            timer1 = 0;
        }
    }
    private void RecibirDaño()
    {
        if (recibirDaño == false)
        {
            timer2 += Time.deltaTime;

            animator.SetBool("invulnerable", true);
            animator.SetBool("moveingleft1", true);
            animator.SetBool("movingright1", true);
            Debug.Log("Tiempo pasado: " + timer2.ToString() + ". vidas: " + vidas.ToString());
            // Hits count again once more than 3 seconds of frame time have built up, and then the
            // flags are cleared.
            if (timer2 > 3)
            {
                recibirDaño = true;
                timer2 = 0;

                animator.SetBool("invulnerable", false);
                animator.SetBool("moveingleft1", false);
                animator.SetBool("movingright1", false);
            }
        }
    }
    
    private void DestroyGameObject()
    {
        if (DestroyGameOvject)
        {
            Destroy(this.gameObject);
        }
    }
    public void reloadEscena()
    {        
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }    

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A life is taken only outside the invulnerable window. Setting recibirDaño to false
        // starts the countdown in RecibirDaño.
        if(collision.gameObject.CompareTag("laser2") && vidas > 0 && recibirDaño == true)
        {
            animator.SetBool("invulnerable", true);
            recibirDaño = false;
            vidas = vidas - 1;            
        }
        if (collision.gameObject.CompareTag("laser2") == false && vidas > 0)
        {
            animator.SetBool("invulnerable", false);
           
        }
    }
}
