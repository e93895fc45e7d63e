/*
 * Counts the collectables the player touches while lit, triggers their collection and grows the
 * light's maximum angle.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    public float increaseAmount;
    int collected = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.tag == "Collectable" && PlayerLight.iluminado){
            collected ++;
            collider.gameObject.GetComponent<Colectaveis>().Collect();
            // From the fifth pickup on, each collection adds 5 more to the increase and makes the
            // light shrink 0.02 faster.
            if(collected > 4){
                increaseAmount += 5;
                PlayerLight.changeRate -= 0.02f;
            }
            PlayerLight.IncreaseAngle(increaseAmount);
            // Removing before adding keeps StopMovement subscribed only once, however many pickups
            // occur.
            HomeAction.OnHouseEnter -= GetComponent<Movement>().StopMovement;
            HomeAction.OnHouseEnter += GetComponent<Movement>().StopMovement;
        }
    }

    
}
