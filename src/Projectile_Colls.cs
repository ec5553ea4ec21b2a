/*
 * Moves the projectile forward each frame. A Wall trigger destroys it, and a PortalWall trigger
 * shows the shared portal at the projectile's x before destroying it.
 */
using UnityEngine;

public class Projectile_Colls : MonoBehaviour
{
    public float fireSpeed = 0.5f;
    private bool isMoving = true;
    public GameObject portal;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if(isMoving)
        {
            // Moves along its local forward axis at 0.5 units a second by default.
            transform.Translate(Vector3.forward * fireSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Wall"))
        {
            Destroy(gameObject);
        }

        if (other.CompareTag("PortalWall"))
        {
            portal.SetActive(true);
            // Only x follows the projectile; the portal keeps its own y and z.
            portal.transform.position = new Vector3(transform.position.x, portal.transform.position.y, portal.transform.position.z);
            Destroy(gameObject);
        }
    }
}
