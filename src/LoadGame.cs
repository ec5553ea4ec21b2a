using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGame : MonoBehaviour
{
    public string level;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadTheLevel());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator LoadTheLevel()
    {
        // The loading screen always stays up four seconds before the level loads.
        yield return new WaitForSeconds(4f);

        SceneManager.LoadScene(level);
    }
}
