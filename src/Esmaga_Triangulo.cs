/*
 * Moves the triangulo object back and forth between points[0] and points[1] at speed units per
 * second, starting toward points[1].
 */
using UnityEngine;

public class Esmaga_Triangulo : MonoBehaviour
{
    public GameObject triangulo;
    public float speed;
    public Transform currentPoint;
    public Transform[] points;
    // Start is called before the first frame update
    void Start()
    {
        currentPoint = points[1];
    }

    // Update is called once per frame
    void Update()
    {
        triangulo.transform.position = Vector2.MoveTowards(triangulo.transform.position, currentPoint.position, Time.deltaTime*speed);
    

        // MoveTowards lands exactly on the target once it is within reach, so this check detects
        // arrival and flips the target.
        if(triangulo.transform.position == currentPoint.position)
        {
            if(currentPoint == points[1])
            {
                currentPoint = points[0];
            }
            else
            {
                currentPoint = points[1];
            }


        }


    }
}
