// Stand-in for the Unity engine: the scene and the frames that the host steps, with Awake, Start
// and Update, circle colliders and coroutines. It draws nothing and makes no sound.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, float until)> coroutines = new List<(IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void NewScene()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            Time.time = 0;
        }

        public static void Step(float deltaTime)
        {
            var waiting = coroutines.ToList();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            // Awake waits for the next Step here, whereas Unity calls it while AddComponent runs
            // on an active object.
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => b.awoken && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                Call(behaviour, "Update");
            }

            // Bodies move after Update here; Unity runs physics before Update.
            foreach (var body in Active<Rigidbody2D>())
            {
                Vector3 position = body.transform.position;
                body.transform.position = new Vector3(position.x + body.velocity.x * deltaTime, position.y + body.velocity.y * deltaTime, position.z);
            }
            Collide();

            foreach (var waited in waiting.Where(w => Time.time >= w.until))
            {
                coroutines.Remove(waited);
                Run(waited.routine);
            }
        }

        static void Collide()
        {
            var colliders = Active<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (!moving || Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerEnter2D", b);
                        b.gameObject.Send("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D(b.gameObject));
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
            // Only pairs that include a trigger get an exit message; this stub never sends the
            // OnCollisionExit2D that Unity sends.
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
            {
                a.gameObject.Send("OnTriggerExit2D", b);
                b.gameObject.Send("OnTriggerExit2D", a);
            }
            touching = now;
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((routine, (routine.Current as WaitForSecondsRealtime)?.until ?? Time.time));
            }
        }

        internal static List<GameObject> ActiveObjects() => objects.Where(o => o.active).ToList();

        internal static List<T> Active<T>() => ActiveObjects().SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            if (behaviour.gameObject.active)
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
            }
        }
    }

    public class WaitForSecondsRealtime
    {
        /// <summary>
        /// The end is measured on scaled Time.time, unlike Unity's real-time clock.
        /// </summary>
        internal readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.time + time;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly bool[] mouseButtons = new bool[3];

        public static bool GetMouseButton(int button) => mouseButtons[button];
    }
}
