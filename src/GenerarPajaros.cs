using System;
using UnityEngine;

public class GenerarPajaros : MonoBehaviour
{
    [SerializeField]
    private GameObject PrfPajaro;
    private float timer;
    
    void Update()
    {
        // si el prefab ha sido destruido y no existe iniciamos el tiempo hasta la siguiente generacion
        if (!GameObject.Find("pajaro(Clone)")) 
        {
            timer = timer + Time.deltaTime;
            // generamos un valor aleatorio entre  -7 y 7 
            float position = UnityEngine.Random.Range(-7, 7);

            // The timer only advances while no bird exists, giving about a half-second delay
            // before respawn.
            if(timer > 0.5)
            {
                Instantiate(PrfPajaro, new Vector2(position, 3.5f),Quaternion.identity);
                timer = 0;
            }
        }
    }
}
