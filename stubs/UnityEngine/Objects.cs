// Stand-in for the Unity engine: the objects, components and transforms that the game's scripts
// use, with only the members they call. Not Unity's code; see Engine.cs for how scripts are run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects, components and transforms that the game's scripts use: each new GameObject
    /// registers itself with Engine, adding a component or activating an object wakes its scripts,
    /// and each transform keeps its place and turn relative to its parent, so world values follow
    /// the parent chain.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject is destroyed here; a component passed in becomes null and nothing
        /// happens, whereas Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj as GameObject);

        public static void Destroy(Object obj, float t) => Engine.Later(null, t, () => Engine.Destroy(obj as GameObject));

        /// <summary>Copies a game object with its children and scripts; the copies wake as new ones.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast admits only a GameObject, so a component throws here, while Unity's
            // Instantiate also copies a component's object and returns the copy's component.
            var copy = Engine.Copy((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => Engine.Live().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;

        /// <summary>Active itself, under active parents, and in the scene (not a prefab, not destroyed).</summary>
        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Wake(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>An active object by name, or by a path "A/B" from a top object down.</summary>
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            if (path.Length == 1) return Engine.Live().FirstOrDefault(g => g.name == name);
            var found = Engine.Live().FirstOrDefault(g => g.transform.parent == null && g.name == path[0]);
            foreach (var step in path.Skip(1))
                found = found?.transform.FindChild(step)?.gameObject;
            return found != null && found.activeInHierarchy ? found : null;
        }

        /// <summary>
        /// An undefined tag just gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; the engine resumes it later.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public void StopAllCoroutines() => Engine.Stop(this);

        public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Engine.Send(this, methodName));
    }

    /// <summary>Place and turn, kept relative to the parent so that children follow it.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        Vector3 localPosition = Vector3.zero;
        Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the world place and turn, as in Unity.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                var (p, r) = (position, rotation);
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
                Engine.Wake(gameObject);
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation.Rotate(localPosition);
            set => localPosition = _parent == null ? value : _parent.rotation.Inverse().Rotate(value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation.Times(localRotation);
            set => localRotation = _parent == null ? value : _parent.rotation.Inverse().Times(value);
        }

        public Vector3 up => rotation.Rotate(Vector3.up);

        public Vector3 forward
        {
            get => rotation.Rotate(Vector3.forward);
            set => rotation = Quaternion.LookRotation(value, Vector3.up);
        }

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public Vector3 TransformDirection(Vector3 direction) => rotation.Rotate(direction);

        public void LookAt(Vector3 worldPosition)
        {
            if (Vector3.Distance(worldPosition, position) > 0) rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }

        /// <summary>Turns by Euler angles in degrees about its own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation.Times(Quaternion.Euler(xAngle, yAngle, zAngle));

        internal void CopyPlace(Transform from, Transform parent)
        {
            _parent = parent;
            parent?.children.Add(this);
            (localPosition, localRotation) = (from.localPosition, from.localRotation);
        }
    }
}
