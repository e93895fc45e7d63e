/*
 * Keeps static flags for whether the player is inside this trigger and, on each entry, picks an
 * animation depending on whether something was collected.
 */
using UnityEngine;

public class Home : MonoBehaviour
{
    public static bool isAtHome;
    public static bool hasCollected;

    [SerializeField] private Animator animator;
    private bool firstTime = true;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            isAtHome = true;
        }

        if (hasCollected)
        {
            animator.SetTrigger("enterHomeUpgrade");
            // Clearing the flag makes the upgrade animation play once per collection.
            hasCollected = false;
        }
        else if (!firstTime)
        {
            animator.SetTrigger("enteredHome");
        }
        else
        {
            // The first entry plays no animation.
            firstTime = false;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            isAtHome = false;
        }
    }
}
