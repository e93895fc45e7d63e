// Stand-in for the Unity engine: objects, components and the transform hierarchy of the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Copies only the name, tag and position; Unity's Instantiate clones every component
            // and the active state, so this clone has no components and starts active.
            return new GameObject(original.name + "(Clone)") { tag = original.tag, transform = { position = position } };
        }

        public static void Destroy(Object obj)
        {
            // A component passed here is ignored and a GameObject goes at once; Unity destroys
            // either one at the end of the frame.
            Engine.objects.Remove(obj as GameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal bool active => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.active);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.ActiveObjects().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.ActiveObjects().Where(o => o.tag == tag).ToArray();
        }

        internal void Send(string method, params object[] arguments)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, method, arguments);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive objects count here; Unity's GetComponentsInChildren skips them by default.
            return Engine.objects.Where(o => o.transform.IsUnder(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(routine);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? localPosition : new Vector3(parent.position.x + localPosition.x, parent.position.y + localPosition.y, parent.position.z + localPosition.z);
            set => localPosition = parent == null ? value : value - parent.position;
        }

        internal bool IsUnder(Transform ancestor)
        {
            return this == ancestor || (parent != null && parent.IsUnder(ancestor));
        }
    }
}
