// Stand-in for the Unity engine (a host that cannot run here): objects, components and the
// MonoBehaviour messages and coroutines, run the way Unity runs them, for the Player host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform as its transform, whereas Unity gives a
            // plain GameObject a Transform and only UI objects a RectTransform.
            transform = (Transform)AddComponent(typeof(RectTransform));
        }

        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Behaviour { }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Fixed at 16:9 in this stub, whereas Unity derives a camera's aspect from its screen or
        /// render target.
        /// </summary>
        public float aspect = 16f / 9f;

        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (viewport.x - 0.5f) * 2 * orthographicSize * aspect,
                at.y + (viewport.y - 0.5f) * 2 * orthographicSize, at.z + viewport.z);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly List<IEnumerator> running = new List<IEnumerator>();

        // Calls the method of that name, whatever its access; one that returns IEnumerator runs as a coroutine.
        public void SendMessage(string methodName)
        {
            // Only this component is searched, whereas Unity sends the message to every
            // MonoBehaviour on the GameObject; a missing method is skipped silently here.
            MethodInfo method = GetType().GetMethod(methodName, AnyMethod, Type.EmptyTypes);
            if (method == null) return;
            try
            {
                if (method.Invoke(this, null) is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, AnyMethod, Type.EmptyTypes).Invoke(this, null));

        public void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine)) running.Add(routine);
        }

        // Resumes every coroutine whose request has its answer, until all of them have finished.
        public static void RunCoroutines()
        {
            while (running.Count > 0)
            {
                var ready = running.FindAll(r => !(r.Current is WWW www) || www.isDone);
                if (ready.Count == 0) Task.WaitAny(((WWW)running[0].Current).task);
                foreach (IEnumerator routine in ready)
                {
                    running.Remove(routine);
                    if (Step(routine)) running.Add(routine);
                }
            }
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return false;
            }
        }
    }
}
