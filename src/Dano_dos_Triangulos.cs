using UnityEngine;

public class Dano_dos_Triangulos : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Triangulo" && PlayerLight.iluminado){
            // Sets the light to its minimum angle; PlayerLight turns iluminado off on its next
            // shrink step.
            PlayerLight.ilumination.spotAngle = 5.4f;
        }
    }
}
