/*
 * Escape toggles a pause state. Opening shows the pause menu and switches the player object off,
 * and closing does the reverse. isPaused picks which of the two the next press runs.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject player;   
    public bool isPaused;

    void Start()
    {
        
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(isPaused)
            {
                ClosePause();
            }
            else
            {
                OpenPause();
            }
        }
    }

    public void OpenPause()
    {
        isPaused = true;
        pauseMenu.SetActive(true);
        // Game time keeps running; only the player object is switched off.
        player.SetActive(false);
    }

    public void ClosePause()
    {
        isPaused = false;
        pauseMenu.SetActive(false);
        player.SetActive(true);
    }

    /// <summary>
    /// This has no effect inside the Unity editor, only in a built player.
    /// </summary>
    public void QuitTheGame()
    {
        Application.Quit();
    }
}
