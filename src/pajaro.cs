/*
 * Enemy bird that patrols sideways and shoots down. Start schedules movement and shooting with
 * InvokeRepeating, and each movement call steps velocidadMoving left or right, turning back past
 * ±distanceMaxMoving. Each shooting call places a laser from laserPool2 below the bird. laser1
 * triggers take lives, and the bird destroys itself when none are left.
 */
using UnityEngine;

public class pajaro : MonoBehaviour
{
    // variables flotantes del movimiento 
    [Header("Movimiento")]
    [SerializeField]
    private float framerateMoving = 0.02f;
    [SerializeField]
    private float distanceMaxMoving = 8f;
    [SerializeField]
    private float velocidadMoving = 0.1f;
    // variables flotantes para controlar los tiempos a la hora de disparar
    [Header("Disparo")]
    [SerializeField]
    private float laserOffset = 0.5f;
    [SerializeField]
    private float framerateShoot = 0.02f;
    private float timer1;    
    private float timer2;    
    
    // int para controlar la direccion del pajaro
    private int direction;

    [Space]
    [SerializeField]
    private int vidas;

    // Metodo Start llamando a los metodos con los InvokeRepeating
    void Start()
    {
        // Each call repeats at its own interval after a first wait of the same length, e.g. 0.02 s
        // asks for 50 steps or shots per second.
        InvokeRepeating("StartMovement", framerateMoving, framerateMoving);
        InvokeRepeating("StartShooting", framerateShoot, framerateShoot);
    }

    #region Movimiento
    // metodo para controlar las direcciones
    private void StartMovement()
    {
        switch (direction)
        {
            case 0:
                MoveLeft();
                break;
            case 1:
                MoveRight();
                break;


        }        
    }
    private void StartShooting()
    {
        Shoot();
    }
    
    //metodo que mueve a la izquierda al pajaro
    private void MoveLeft()
    {
        // Past the left limit the bird is snapped back to it at height 3.5 and turns right, e.g.
        // with limit 8 and step 0.1 it turns once x goes below -8.
        if(transform.position.x < - distanceMaxMoving && direction == 0)
        {
            transform.position = new Vector3( -distanceMaxMoving, 3.5f, 0f);
            
            direction = 1;
            
        }
        else
        {
            transform.Translate(-velocidadMoving, 0, 0);
        }
    }
    private void MoveRight()
    {
        // This mirrors MoveLeft: past +distanceMaxMoving the bird is clamped back and direction
        // flips to 0.
        if (transform.position.x > distanceMaxMoving && direction == 1)
        {
            transform.position = new Vector3(distanceMaxMoving, 3.5f, 0f);            
            direction = 0;
        }
        else
        {
            transform.Translate(velocidadMoving, 0, 0);
        }
    }
    #endregion

    #region Disparo    
    // Metodo para disparar
    private void Shoot()
    {
        laserPool2.Instance.RequestLaser().transform.position = transform.position + new Vector3(0,-laserOffset,0);
    }
    #endregion

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("laser1") && vidas > 0)
        {            
            vidas = vidas - 1; 
        }

        // A hit that brings vidas down to 0 also passes this check, so vidas 1 means the first
        // laser1 destroys the bird, and vidas 0 means any laser1 destroys it.
        if (collision.gameObject.CompareTag("laser1") && vidas == 0)
        {
            Destroy(this.gameObject);
        }
    }
}
