// Stand-in for the Unity engine: the built-in components, logging and attributes. Cameras,
// lights and audio sources hold their settings only: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth, pixelHeight;

        /// <summary>
        /// Returns the first active camera whatever its tag; Unity's Camera.main looks only at
        /// enabled cameras tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel, centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel, centre.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Light : Behaviour
    {
        public float spotAngle;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1;

        public AudioClip clip;
        public bool loop;
        public AudioMixerGroup outputAudioMixerGroup;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => level;
            set => level = Math.Clamp(value, 0, 1);
        }

        /// <summary>
        /// isPlaying stays true until Pause, even for a clip that does not loop, and playOnAwake
        /// starts nothing here; in Unity isPlaying turns false when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    // events stands in for the animator controller: the animation events each trigger sends, in order.
    public class Animator : Behaviour
    {
        public Dictionary<string, string[]> events = new Dictionary<string, string[]>();

        public void SetTrigger(string name)
        {
            if (events.TryGetValue(name, out var methods))
            {
                foreach (string method in methods)
                {
                    gameObject.Send(method);
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
