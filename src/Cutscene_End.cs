using UnityEngine;
using UnityEngine.Video;

public class Cutscene_End : MonoBehaviour
{
    public VideoPlayer videoPlayerObj;
    public GameObject player;
    public GameObject cutscenePanel;
    // Start is called before the first frame update
    void Start()
    {
        // Subscribed once in Start; OnVideoEnd runs each time the video reaches its end.
        videoPlayerObj.loopPointReached += OnVideoEnd;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnVideoEnd(VideoPlayer vp)
    {
        // Hands control back to the player only when the cutscene video finishes.
        player.SetActive(true);

        cutscenePanel.SetActive(false);

        videoPlayerObj.gameObject.SetActive(false);
    }
}
