// Stand-in for the UnityEngine engine (old Unity 3.x/4.x API), part 1: objects, components and the
// built-in components the scripts use. This is not the engine: nothing is rendered or played; the
// host (example/) builds the scenes and drives the frame loop in UnityEngine.Player.cs, and sounds
// are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object converts to false, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        /// <summary>
        /// Clones the hierarchy of a prefab or scene object as a live "name(Clone)" at the given
        /// place.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = ((GameObject) original).Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Player.Activate(new[] { clone });
            return clone;
        }

        /// <summary>
        /// Destruction waits for the end of the frame, or t seconds of game time.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj) Player.DestroyLater(obj, t);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0);
        }

        internal virtual void Kill()
        {
            destroyed = true;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public GUITexture guiTexture { get { return (GUITexture) GetComponent(typeof(GUITexture)); } }

        public GUIText guiText { get { return (GUIText) GetComponent(typeof(GUIText)); } }

        public AudioSource audio { get { return (AudioSource) GetComponent(typeof(AudioSource)); } }

        public Animation animation { get { return (Animation) GetComponent(typeof(Animation)); } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return gameObject.GetComponent(type);
        }

        /// <summary>
        /// The copy that Instantiate puts on the clone.
        /// </summary>
        internal virtual Component Copy()
        {
            return (Component) MemberwiseClone();
        }

        /// <summary>
        /// Runs OnDisable and OnDestroy on a live component and marks it destroyed.
        /// </summary>
        internal void Remove()
        {
            if (destroyed) return;
            if (gameObject.live)
            {
                Behaviour behaviour = this as Behaviour;
                if (behaviour != null && behaviour.enabled) Player.Call(this, "OnDisable");
                Player.Call(this, "OnDestroy");
            }
            destroyed = true;
        }

        internal override void Kill()
        {
            Remove();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null && gameObject.live && !destroyed) Player.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    /// <summary>
    /// Declares no Awake, Start, Update or other message: the frame loop finds them on the script by
    /// name, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine_Auto(IEnumerator routine)
        {
            Player.StartCoroutine(this, routine);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Player.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// As in Unity, a clone is a new script with the public (inspector) fields copied over.
        /// </summary>
        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour) Activator.CreateInstance(GetType());
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(copy, field.GetValue(this));
            copy.enabled = enabled;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;

        /// <summary>
        /// A new object is not live: the host hands the roots of a scene to the frame loop, and the
        /// objects it keeps back serve as prefabs.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform) Attach(new Transform());
        }

        public Transform transform { get; private set; }

        public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }

        /// <summary>
        /// Finds a live object by name, or by a path "a/b" of names down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject candidate in Player.objects)
            {
                if (candidate.name != path[0]) continue;
                Transform found = candidate.transform;
                for (int i = 1; i < path.Length && found != null; i++) found = found.Child(path[i]);
                if (found != null) return found.gameObject;
            }
            return null;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type);
        }

        /// <summary>
        /// Adds the components that RequireComponent names first; on a live object the new component
        /// wakes at once.
        /// </summary>
        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            Component added = Attach((Component) Activator.CreateInstance(type));
            if (live) Player.Wake(added);
            return added;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components)
                if (!(component is Transform)) copy.Attach(component.Copy());
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal override void Kill()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (Component component in components) component.Remove();
            live = false;
            destroyed = true;
            Player.objects.Remove(this);
            transform.parent = null;
        }
    }

    /// <summary>
    /// Position, rotation and scale. A child's position is its parent's position plus its local
    /// offset; parents' rotation and scale do not carry down.
    /// </summary>
    public sealed class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Vector3 localScale = new Vector3(1, 1, 1);

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : Vector3.Add(parentTransform.position, localPosition, 1); }
            set { localPosition = parentTransform == null ? value : Vector3.Add(value, parentTransform.position, -1); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>
        /// Turns by Euler angles in degrees about the object's own axes.
        /// </summary>
        public void Rotate(Vector3 eulerAngles)
        {
            rotation = Quaternion.Multiply(rotation, Quaternion.Euler(eulerAngles));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        /// <summary>
        /// Turns the forward (z) axis toward the point, keeping no roll.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = Vector3.Add(worldPosition, position, -1);
            double toDegrees = 180 / Math.PI;
            float yaw = (float) (Math.Atan2(d.x, d.z) * toDegrees);
            float pitch = (float) (-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees);
            rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0));
        }

        internal Transform Child(string name)
        {
            return children.Find(c => c.gameObject.name == name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The first live, enabled camera.
        /// </summary>
        public static Camera mainCamera
        {
            get
            {
                foreach (GameObject obj in Player.objects)
                {
                    Camera camera = (Camera) obj.GetComponent(typeof(Camera));
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// The speaker: every clip played is printed.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + (clip ? clip.name : "none"));
        }

        public void Play()
        {
            Console.WriteLine("play: " + (clip ? clip.name : "none"));
        }

        public void Pause()
        {
            Console.WriteLine("pause: " + (clip ? clip.name : "none"));
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public class Texture : Object
    {
        internal int width;
        internal int height;
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// RGB bytes, the bottom row first as in Unity.
        /// </summary>
        internal readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>
        /// Copies the screen area into the texture at (destX, destY). The stand-in screen draws
        /// nothing, so every pixel read is black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int) source.height && destY + y < height; y++)
                for (int x = 0; x < (int) source.width && destX + x < width; x++)
                    Array.Clear(pixels, ((destY + y) * width + destX + x) * 3, 3);
        }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public sealed class Font : Object
    {
    }

    public sealed class Material : Object
    {
    }

    /// <summary>
    /// Clips are not played, so a state holds only what the scripts set on it.
    /// </summary>
    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        /// <summary>
        /// Clips do not play here, so there is no play time to put back to the start.
        /// </summary>
        public void Rewind(string name)
        {
        }

        public IEnumerator GetEnumerator()
        {
            return states.GetEnumerator();
        }

        /// <summary>
        /// Host hook: gives the animation a clip (a blank placeholder) under this name.
        /// </summary>
        public void AddClip(string name)
        {
            states.Add(new AnimationState { name = name });
        }
    }

    public sealed class GUITexture : Behaviour
    {
        public Texture texture { get; set; }

        public Rect pixelInset { get; set; }

        public Color color { get; set; } = Color.white;

        /// <summary>
        /// True when the screen point lies in the screen rect.
        /// </summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Rect r = GetScreenRect();
            return screenPosition.x >= r.x && screenPosition.x < r.x + r.width
                && screenPosition.y >= r.y && screenPosition.y < r.y + r.height;
        }

        /// <summary>
        /// The position (0 to 1 across the screen) times the screen size, plus the pixel inset.
        /// </summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; }

        public Font font { get; set; }

        public Material material { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
