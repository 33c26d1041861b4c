// Stand-in for the Unity engine (UnityEngine), so that the project's code can run here outside
// Unity. Only the members that the project calls, doing what those callers need; no rendering.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Base of scene objects and assets.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with its components, their FSM variables and its children, and
        /// parents the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = original.Clone();
            clone.name = original.name + "(Clone)";
            clone.transform.SetParent(parent);
            return clone;
        }
    }

    /// <summary>
    /// A scene object: a transform and components in the order they were added.
    /// </summary>
    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name);
            clone.activeSelf = activeSelf;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                clone.components.Add(component.CloneFor(clone));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone().transform.SetParent(clone.transform);
            }
            return clone;
        }
    }

    /// <summary>
    /// Base of everything attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Parent and children of a GameObject, and its scale.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent;

        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            newParent.children.Add(this);
        }

        /// <summary>
        /// The direct child with that name, or null.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.FirstOrDefault(child => child.gameObject.name == childName);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture };
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // Unity's own Tooltip attribute; beside PlayMaker's, it is why BinarySaveSystem.cs aliases
    // Tooltip to PlayMaker's.
    [AttributeUsage(AttributeTargets.All)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class UnityException : Exception
    {
    }

    /// <summary>
    /// Writes Unity's log to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The program's own folder.
        /// </summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// A folder beside the program, created when first used.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(dataPath, "PersistentData")).FullName; }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset reads the file Resources/path.* under dataPath (null when there is none);
        /// any other asset is a blank placeholder named after its path, as no art is shipped.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(Application.dataPath, "Resources", path);
                string[] found = Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*");
                return found.Length == 0 ? null : (T)(Object)new TextAsset { name = path, text = File.ReadAllText(found[0]) };
            }
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = path;
            return asset;
        }
    }
}
