using UnityEngine;

public class PlayMusic : MonoBehaviour
{

    AudioManager audioManager;
    // Start is called before the first frame update
    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        // All three tracks start together; the scripts then change only their volumes.
        audioManager.Play("music");
        audioManager.Play("fadeMusic");
        audioManager.Play("homeMusic");
    }

    
}
