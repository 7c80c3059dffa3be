// Stand-in of the engine's API (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): a plain
// replacement that only lets the game's scripts run here, with the members that they and the console
// host call. It draws nothing and plays no sound; the host loads the scenes and passes the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate (Object original) { return ((GameObject)original).Clone (); }

        public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Clone ();
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy (Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.SetParent (null);
            // Removal from the live list happens at once here; in Unity, Destroy is deferred until
            // after the current frame's updates.
            gameObject.Drop ();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

        // The copy that a clone of the object gets
        internal virtual Component Copy () { return (Component)MemberwiseClone (); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class GameObject : Object
    {
        // Every object not destroyed; the host clears it to drop a scene
        public static List<GameObject> live = new List<GameObject> ();

        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        private List<Component> components = new List<Component> ();

        public GameObject (string name_)
        {
            name = name_;
            transform = AddComponent<RectTransform> ();
            live.Add (this);
        }

        public void SetActive (bool value) { activeSelf = value; }

        public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

        public T AddComponent<T> () where T : Component, new ()
        {
            T component = new T ();
            component.gameObject = this;
            components.Add (component);
            return component;
        }

        // Calls the method, public or private, on each of the object's MonoBehaviours
        public void SendMessage (string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
            {
                MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke (behaviour, null);
            }
        }

        public static GameObject FindGameObjectWithTag (string tag) { return live.Find (g => g.tag == tag); }

        internal GameObject Clone ()
        {
            GameObject copy = new GameObject (name + "(Clone)");
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.components = components.Select (c => c.Copy ()).ToList ();
            copy.components.ForEach (c => c.gameObject = copy);
            copy.transform = copy.GetComponent<Transform> ();
            copy.transform.parent = null;
            copy.transform.children = new List<Transform> ();
            foreach (Transform child in transform.children) child.gameObject.Clone ().transform.SetParent (copy.transform);
            return copy;
        }

        internal void Drop ()
        {
            live.Remove (this);
            foreach (Transform child in transform.children) child.gameObject.Drop ();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform> ();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3 (1, 1, 1);
        public Quaternion rotation;

        public int childCount { get { return children.Count; } }

        public Transform GetChild (int index) { return children[index]; }

        public void SetParent (Transform parent_)
        {
            parent?.children.Remove (this);
            parent = parent_;
            parent?.children.Add (this);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta;

        public void SetSizeWithCurrentAnchors (Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x_, float y_) { x = x_; y = y_; }

        public override string ToString () { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x_, float y_, float z_) { x = x_; y = y_; z = z_; }

        public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

        public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion { }

    public struct Rect
    {
        public Rect (float x, float y, float width, float height) { }
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D (int width_, int height_) { width = width_; height = height_; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// The rect and pivot are ignored here and the Rect constructor keeps none of its values,
        /// unlike Unity.
        /// </summary>
        public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// With no object tagged MainCamera this throws, unlike Unity, which returns null.
        /// </summary>
        public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> (); } }

        // A plain mapping: one world unit a pixel, from the camera's position
        public Vector3 ScreenToWorldPoint (Vector3 position)
        {
            Vector3 camera = transform.localPosition;
            return new Vector3 (camera.x + position.x, camera.y + position.y, camera.z + position.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play () { isPlaying = true; }

        public void Stop () { isPlaying = false; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads a file from the Resources folder of the build output
        public static T Load<T> (string path) where T : Object
        {
            // A missing file throws here, unlike Unity, which returns null, and every T is read as
            // a TextAsset.
            string file = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), path + ".*")[0];
            return new TextAsset { text = File.ReadAllText (file) } as T;
        }
    }

    public enum ScreenOrientation { Landscape }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "Game");
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool quitAsked;

        public static void Quit () { quitAsked = true; }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log (object message) { Console.WriteLine (message); }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static bool click;
        private static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Length; } }

        public static bool GetButtonDown (string buttonName) { return click && buttonName == "Fire1"; }

        public static Touch GetTouch (int index) { return touches[index]; }

        // The host feeds one frame: a mouse click, or a touch that begins, at a screen point
        public static void Feed (bool touch, Vector2 point)
        {
            click = !touch;
            mousePosition = point;
            touches = touch ? new Touch[] { new Touch { position = point, phase = TouchPhase.Began } } : new Touch[0];
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Text : Behaviour
    {
        public string text;
        public int fontSize;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            private List<Action> listeners = new List<Action> ();

            public void AddListener (Action call) { listeners.Add (call); }

            public void Invoke () { listeners.ForEach (l => l ()); }
        }

        public SpriteState spriteState;
        public ButtonClickedEvent onClick = new ButtonClickedEvent ();

        // A clone keeps none of the listeners added at run time
        internal override Component Copy ()
        {
            Button copy = (Button)base.Copy ();
            copy.onClick = new ButtonClickedEvent ();
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for last; the host loads it
        public static string requested;

        /// <summary>
        /// Only the name is kept; the host builds the scene after the command, where Unity would
        /// load it itself.
        /// </summary>
        public static void LoadScene (string sceneName) { requested = sceneName; }
    }
}
