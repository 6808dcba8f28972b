// A stand-in for Unity's engine: the player loop that the host drives frame by frame, with input, camera and resources.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1 / 50f;
        static float time;
        internal static List<GameObject> scene = new List<GameObject>();
        static List<(IEnumerator routine, float wake)> waiting = new List<(IEnumerator, float)>();

        public static void Reset()
        {
            scene.Clear();
            waiting.Clear();
            Input.button = Input.wasHeld = false;
        }

        // One frame in the engine's order: Start, the physics step, the contacts that the host hands in, Update, coroutines.
        public static void Frame(params (GameObject a, GameObject b)[] contacts)
        {
            time += Step;
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }

            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Step(Step);

            foreach (var (a, b) in contacts)
            {
                Send(a, "OnCollisionEnter2D", new Collision2D { collider = b.GetComponent<Collider2D>() });
                Send(b, "OnCollisionEnter2D", new Collision2D { collider = a.GetComponent<Collider2D>() });
            }

            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script)
                    Call(script, "Update");
            }

            foreach (var coroutine in waiting.Where(w => w.wake <= time).ToList())
            {
                waiting.Remove(coroutine);
                Resume(coroutine.routine);
            }
            Input.wasHeld = Input.button;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
        }

        // Messages reach private methods too, as the engine's do.
        internal static object Call(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(script, args);
        }

        internal static void Send(GameObject gameObject, string message, params object[] args)
        {
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(script, message, args);
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime => Engine.Step;
    }

    public static class Input
    {
        // Set by the host before each frame: where the mouse is and whether the button is held.
        public static Vector3 mousePosition;
        public static bool button;
        internal static bool wasHeld;

        public static bool GetMouseButton(int button) => Input.button;
        public static bool GetMouseButtonDown(int button) => Input.button && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !Input.button && wasHeld;
    }

    public class Camera : Component
    {
        public static Camera main => Object.FindObjectOfType<Camera>();

        // Screen pixel (400, 300) is the camera's x and y; 50 pixels make one world unit, y upwards.
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x - 400) / 50, at.y + (point.y - 300) / 50, at.z + point.z);
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> registered = new Dictionary<string, Object>();

        // The host registers a resource; a GameObject is kept out of the scene.
        public static void Register(string name, GameObject resource)
        {
            Engine.scene.Remove(resource);
            registered[name] = resource;
        }

        public static Object Load(string name)
        {
            return registered.TryGetValue(name, out Object resource) ? resource : null;
        }
    }
}
