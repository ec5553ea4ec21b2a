/*
 * Spawns a projectile at the spawn point on each left mouse click, facing the way that point
 * faces.
 */
using UnityEngine;

public class FireBlaster : MonoBehaviour
{
    public GameObject projectile;
    public Transform spawnPosition;

    public GameObject portal;
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject newProjectile = Instantiate(projectile, spawnPosition.position, Quaternion.identity);
            newProjectile.transform.rotation = spawnPosition.rotation;
            // Hands down the shared portal so the projectile can show it later. The prefab must
            // carry Projectile_Colls, or GetComponent returns null and this line throws.
            newProjectile.GetComponent<Projectile_Colls>().portal = portal;
        }
    }
}
