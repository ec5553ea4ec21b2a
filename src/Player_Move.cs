/*
 * Moves a Rigidbody player forward and back with W and S, and turns it with A and D. It swaps
 * between two leg models while W or S is held, and loads nextLevel on touching a Portal-tagged
 * object. Start must run before Update, because movement uses the cached Rigidbody.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player_Move : MonoBehaviour
{
    public float walkSpeed = 5f;
    public bool canJump = true;
    public bool isGrounded = true;
    public float turnSpeed = 150f;
    public GameObject legsBefore;
    public GameObject legsAfter;

    public string nextLevel;

    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        float moveInput = 0f;

        if(Input.GetKey(KeyCode.W))
        {
            moveInput = 1f;
        }

        // Pressing W or S shows legsAfter, and releasing either one restores legsBefore.
        if(Input.GetKeyDown(KeyCode.W))
        {
            legsBefore.SetActive(false);
            legsAfter.SetActive(true);
        }

        if(Input.GetKeyDown(KeyCode.S))
        {
            legsBefore.SetActive(false);
            legsAfter.SetActive(true);
        }


        if (Input.GetKeyUp(KeyCode.W))
        {
            legsBefore.SetActive(true);
            legsAfter.SetActive(false);
        }

        // S is checked after W, so holding both moves backward. Because of the else, S adds no
        // movement on the frame it is released.
        if (Input.GetKeyUp(KeyCode.S))
        {
            legsBefore.SetActive(true);
            legsAfter.SetActive(false);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            moveInput = -1f;
        }

        

        // Menggerakkan pemain maju dan mundur
        if (moveInput != 0)
        {
            // VelocityChange ignores mass. With walkSpeed 5 at 60 fps, each held frame adds about
            // 0.083 units per second to forward velocity, so speed keeps building.
            rb.AddRelativeForce(Vector3.forward * moveInput * walkSpeed * Time.deltaTime, ForceMode.VelocityChange);
        }

        // Memutar pemain ke kiri dan ke kanan
        if (Input.GetKey(KeyCode.A))
        {
            // turnSpeed is in degrees a second, scaled by deltaTime like walking.
            transform.Rotate(0f, -turnSpeed * Time.deltaTime, 0f, Space.Self);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(0f, turnSpeed * Time.deltaTime, 0f, Space.Self);
        }
    }

    public void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.CompareTag("Portal"))
        {
            // nextLevel must name a scene that is included in the build settings.
            SceneManager.LoadScene(nextLevel);
        }
    }
}
