/*
 * Hides the model and its shadow while this object touches a Wall-tagged collider, and shows both
 * again when that contact ends.
 */
using UnityEngine;

public class Helper_Colls : MonoBehaviour
{
    public GameObject model;
    public GameObject shadow;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.CompareTag("Wall"))
        {
            model.SetActive(false);
            shadow.SetActive(false);
        }
    }

    /// <summary>
    /// Any single Wall exit shows both again, even while another Wall is still touching.
    /// </summary>
    public void OnCollisionExit(Collision coll)
    {
        if (coll.gameObject.CompareTag("Wall"))
        {
            model.SetActive(true);
            shadow.SetActive(true);
        }
    }
}
