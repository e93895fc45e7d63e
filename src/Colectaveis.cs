/*
 * Shows a collectable's child objects only while the player's light is on. After collection, it
 * slides the object toward the first object tagged Home. Collect sets the markers that switch on
 * this movement.
 */
using System.Collections.Generic;
using UnityEngine;

public class Colectaveis : MonoBehaviour
{
    private Transform startMarker;
    private Transform endMarker;

    private float journeyLength;
        private float speed = 5.0f;
        /// <summary>
        /// -1 marks an object not yet collected, and Update moves it only once Collect has stored a
        /// real start time.
        /// </summary>
        private float startTime = -1f;
        public List<GameObject> objects = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {

        Transform[] ChildrenList = GetComponentsInChildren<Transform>();
            foreach (Transform Child in ChildrenList)
            {
                if (Child.gameObject != this.gameObject)
                {
                objects.Add(Child.gameObject);

                }
            }
        }

    // Update is called once per frame
    void Update()
    {
        if(PlayerLight.iluminado)
        {
            foreach (GameObject collectable in objects)
            {
                collectable.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject collectable in objects)
            {
                collectable.SetActive(false);
            }
        }
        if (startTime != -1f)
        {
            float distCovered = (Time.time - startTime) * speed;

            float fractionOfJourney = distCovered / journeyLength;

            // Lerp clamps the fraction to 1, so the object stops at home; a 10-unit journey at
            // speed 5 arrives after 2 seconds.
            transform.position = Vector3.Lerp(startMarker.position, endMarker.position, fractionOfJourney);

        }
    }

    public void Collect()
    {
        Debug.Log("Collected");
        FindObjectOfType<AudioManager>().Play("effect");
        // Dropping the Collectable tag keeps Collector's trigger from collecting this object a
        // second time.
        this.tag = "Untagged";
        Home.hasCollected = true;

        startMarker = this.transform;
        endMarker = GameObject.FindGameObjectsWithTag("Home")[0].transform;

        startTime = Time.time;
        journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
    }
}
