/*
 * Drops light points at random spots near this object while the player moves lit and away from
 * home, and destroys them when OnHouseEnter fires. Update starts at most one CreateTrail coroutine
 * at a time, guarded by isCreateTrailsRunning, which the coroutine clears after its delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightTrails : MonoBehaviour
{
    public GameObject lightPoint;

    public List<GameObject> lightPointsList = new List<GameObject>();

    bool isCreateTrailsRunning;

    [SerializeField] Vector2 delayRange = new Vector2();

    // Start is called before the first frame update
    void Start()
    {
        HomeAction.OnHouseEnter += DestroyTrail;
    }

    // Update is called once per frame
    void Update()
    {
        if(Movement.isMoving == true && isCreateTrailsRunning == false && Home.isAtHome == false && PlayerLight.iluminado)
        {
            StartCoroutine(CreateTrail());
        }    
    }

    IEnumerator CreateTrail()
    {
        if(isCreateTrailsRunning == false)
        {
            isCreateTrailsRunning = true;
        }

        // Each point lands up to 2 units from this object's local position on each axis.
        float randomX = gameObject.transform.localPosition.x + Random.Range(-2f, 2f);
        float randomY = gameObject.transform.localPosition.y + Random.Range(-2f, 2f);

        GameObject trail;

        trail = Instantiate(lightPoint, new Vector3(randomX, randomY, -0.2f), Quaternion.identity);
        lightPointsList.Add(trail);

        
        // The wait uses real time, so the spacing between points ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(Random.Range(delayRange.y, delayRange.x));


        isCreateTrailsRunning = false;
    }

    void DestroyTrail()
    {
        foreach(GameObject light in lightPointsList)
        {
            Destroy(light);
        }
    }

}
