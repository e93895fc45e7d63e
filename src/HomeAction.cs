/*
 * Raises the static OnHouseEnter event when the player reaches home, muting the fadeMusic source
 * first. UpgradeEnd restores movement and detaches the Movement handler that Collector subscribed.
 */
using UnityEngine;

public class HomeAction : MonoBehaviour
{
    public delegate void HouseEnter();
    public static event HouseEnter OnHouseEnter;

    AudioSource fadeMusic;
    AudioSource music;
    AudioManager audioManager;

    private void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        music = audioManager.GetAudioSource("music");
        fadeMusic = audioManager.GetAudioSource("fadeMusic");
    }

    public void EventAction()
    {
        fadeMusic.volume = 0;
        OnHouseEnter();
    }

    public void UpgradeEnd()
    {
        Debug.Log("entrou");
        Movement.canMove = true;
        OnHouseEnter -= FindObjectOfType<Movement>().StopMovement;
    }
}
