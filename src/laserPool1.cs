/*
 * Singleton pool of player lasers. Awake keeps the first instance and destroys any later copy,
 * Start pre-creates poolSize inactive lasers parented to the pool, and RequestLaser activates and
 * returns the first inactive one. When every laser is in use, the list grows by one. Lasers go
 * back to the pool by deactivating themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class laserPool1 : MonoBehaviour
{
    [SerializeField]
    private GameObject laserPrefab;
    [SerializeField]
    private int poolSize = 10;
    private static laserPool1 instance;
    public static laserPool1 Instance
    {
        get { return instance; }
    }
    [SerializeField]
    private List<GameObject> laserList;    
    private void Awake()
    {
        if(instance==null)
        {
            instance = this;
        }
        else
        {
            // This destroys the whole GameObject that holds the duplicate, not just this
            // component.
            Destroy(this.gameObject);
        }
    }
    private void Start()
    {
        AddLaserToPool(poolSize);
    }
    private void AddLaserToPool(int amount)
    {
        for (int i = 0; i<amount; i++)
        {
            GameObject laser = Instantiate(laserPrefab);

            laser.SetActive(false);
            laserList.Add(laser);

            laser.transform.parent = transform;
        }
    }
    
    public GameObject RequestLaser()
    {
        for (int i=0; i < laserList.Count; i++)
        {
            if(!laserList[i].activeSelf)
            {
                laserList[i].SetActive(true);
                return laserList[i];
            }
        }

        AddLaserToPool(1);
        // The laser just added is the last entry, e.g. with all 10 in use the list grows to 11 and
        // index 10 is handed out.
        laserList[laserList.Count - 1].SetActive(true);
        return laserList[laserList.Count - 1];
    }
}
