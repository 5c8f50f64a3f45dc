// Stand-in for the engine: objects, their components, and the plain parts that the scripts use.
// There is no renderer or sound: art is a blank placeholder and clips are silent.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the object and its components; the copy's references to the original's own
        // parts point at the copy's parts instead.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            var parts = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
            foreach (Component c in original.components)
            {
                Component mine = c.copy();
                copy.components.Add(mine);
                parts[c] = mine;
            }
            foreach (Component c in copy.components)
                for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && parts.TryGetValue(o, out Object mine)) f.SetValue(c, mine);
            return copy;
        }

        // The object goes at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        internal Component copy() => (Component)MemberwiseClone();

        // Messages are found by name, as the engine does.
        internal void send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (Engine.running) send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield now; the engine resumes it after later frames' Updates.
        public void StartCoroutine(IEnumerator routine) => Engine.resume(routine);
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // World values: a child keeps its local offset and turn as its parent moves.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        // Setting the parent keeps the world place and turn.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }

        // Plays from time, which is 0 unless set; a playing source starts over.
        public void Play()
        {
            if (isPlaying) time = 0;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        // Runs on real frame time, so a sound plays on while the game is frozen.
        internal void advance(float frameTime)
        {
            if (!isPlaying) return;
            time += frameTime;
            if (time >= clip.length) Stop();
        }
    }

    public class Animator : Component
    {
        public float speed = 1;
        public float playbackTime;
        // The triggers set, kept for the start to show.
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Texture2D : Object
    {
    }

    public class Camera : Component
    {
    }

    public class Rigidbody : Component
    {
    }

    public class SkinnedMeshRenderer : Behaviour
    {
    }

    // Moves its transform; the game's own colliders do the collision.
    public class CharacterController : Behaviour
    {
        public void Move(Vector3 motion)
        {
            if (enabled) transform.position += motion;
        }
    }

    // Axis-aligned: the object's turn and scale are not applied.
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool overlaps(BoxCollider other, out Vector3 middle)
        {
            Vector3 a = transform.position + center, b = other.transform.position + other.center;
            Vector3 lo = max(a - size / 2, b - other.size / 2), hi = min(a + size / 2, b + other.size / 2);
            middle = (lo + hi) / 2;
            return lo.x < hi.x && lo.y < hi.y && lo.z < hi.z;
        }

        static Vector3 max(Vector3 a, Vector3 b) => new Vector3(System.MathF.Max(a.x, b.x), System.MathF.Max(a.y, b.y), System.MathF.Max(a.z, b.z));
        static Vector3 min(Vector3 a, Vector3 b) => new Vector3(System.MathF.Min(a.x, b.x), System.MathF.Min(a.y, b.y), System.MathF.Min(a.z, b.z));
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        internal ContactPoint[] contacts;

        public int contactCount => contacts.Length;

        public int GetContacts(ContactPoint[] into)
        {
            contacts.CopyTo(into, 0);
            return contacts.Length;
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture2D texture;
        public Color color = new Color(1, 1, 1, 1);

        public Transform rectTransform => transform;
    }
}
