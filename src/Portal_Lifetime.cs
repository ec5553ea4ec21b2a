/*
 * Counts down a lifetime each frame and hides the portal when it reaches zero. It resets the timer
 * so the next activation lasts the full maxSeconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Portal_Lifetime : MonoBehaviour
{
    public float seconds = 3f;
    public float maxSeconds = 3f;

    public bool playCutscene;
    public GameObject cutscene;
    public GameObject cutscenePanel;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        // Start runs only on the first activation, so the cutscene starts at most once per object.
        if(playCutscene)
        {
            StartCoroutine(PlayCutscene());
        }
    }

    // Update is called once per frame
    void Update()
    {
        seconds -= Time.deltaTime;

        if(seconds <= 0)
        {
            // With the defaults, 3 seconds is about 180 frames at 60 fps, and the timer is reset
            // to 3 before hiding.
            seconds = maxSeconds;
            gameObject.SetActive(false);
        }
    }

    IEnumerator PlayCutscene()
    {
        yield return new WaitForSeconds(1f);
        player.SetActive(false);
        cutscene.SetActive(true);
        cutscenePanel.SetActive(true);
    }
}
