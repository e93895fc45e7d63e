using UnityEngine;

public class PlayerLight : MonoBehaviour
{
    public static Light ilumination;
    public Light bodyLight;
    /// <summary>
    /// Negative, so moving shrinks the spot angle by this much each 1/60 s; Collector makes it more
    /// negative.
    /// </summary>
    public static float changeRate = -0.1f;
    private static Rigidbody2D rigid;
    public static bool iluminado;
    public static float maxAngle = 8f;
    private float minAngle = 5.4f;

    AudioSource music;


    /// <summary>
    /// Finds the light by name in Awake so other scripts can use it in Start.
    /// </summary>
    private void Awake()
    {
        ilumination = GameObject.Find("Iluminação").GetComponent<Light>();
        if (ilumination == null)
        {
            Debug.Log("NULL REFERENCE ERROR! Missing Light.");
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        rigid = Movement.rigid;
        iluminado = true;
        HomeAction.OnHouseEnter += ResetAngle;
        music = FindObjectOfType<AudioManager>().GetAudioSource("fadeMusic");
    }

    // Update is called once per frame
    void Update()
    {
        // Shrinks only while moving away from home, scaled by deltaTime so the rate does not depend
        // on frame rate.
        if(Home.isAtHome == false && rigid.velocity !=  Vector2.zero)
        {
            UpdateAngle(ilumination, changeRate * Time.deltaTime * 60);
            // Example: angle 8 with min 5.4 gives 1 - 2.6/5.4 ≈ 0.52; at 5.4 the volume is 1.
            music.volume = 1 - (ilumination.spotAngle - minAngle)/minAngle;
        }
    }


    

    public void UpdateAngle(Light light, float angleChange)
    {
        light.spotAngle += angleChange;

        // At or below the minimum the player goes dark; the angle is not clamped, so it keeps
        // shrinking.
        if(light.spotAngle <= minAngle)
        {
            iluminado = false;
        }
    }

    public static void ResetAngle()
    {
        ilumination.spotAngle = maxAngle;
        iluminado = true;
    }

    /// <summary>
    /// Raises only the cap; the light is brought to it later by ResetAngle on entering home.
    /// </summary>
    public static void IncreaseAngle(float amount)
    {
        maxAngle += amount;
    }
}
