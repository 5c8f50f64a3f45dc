// Stand-in for the engine: the frame loop that calls the scripts' messages, plain box physics,
// time, input, and the scene, cursor and log calls. The start builds each scene and steps it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static int activeScene;
        // Set by SceneManager.LoadScene; the start loads that scene after the frame.
        public static int sceneToLoad = -1;
        public static bool quit;
        internal static bool running;
        internal static List<GameObject> destroyed = new List<GameObject>();
        static List<(IEnumerator routine, int frame, float until)> routines = new List<(IEnumerator, int, float)>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static int frame;

        // Empties the world for the scene of that index, which the start then builds.
        public static void load(int index)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            running = false;
            activeScene = index;
            sceneToLoad = -1;
        }

        public static void step(float frameTime)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<GameObject> scene = objects.ToList();
            List<Behaviour> behaviours = scene.SelectMany(o => o.components).OfType<Behaviour>().ToList();
            if (!running)
            {
                running = true;
                foreach (Behaviour b in behaviours.Where(b => b.enabled)) b.send("OnEnable");
            }
            physics(scene);
            foreach (MonoBehaviour b in behaviours.OfType<MonoBehaviour>())
            {
                if (!b.enabled) continue;
                if (!b.started)
                {
                    b.started = true;
                    b.send("Start");
                }
                b.send("Update");
            }
            foreach (var r in routines.ToList())
            {
                if (r.frame == frame || Time.time < r.until) continue;
                routines.Remove(r);
                resume(r.routine);
            }
            foreach (AudioSource a in scene.SelectMany(o => o.components).OfType<AudioSource>()) a.advance(frameTime);
            Input.endFrame();
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            frame++;
        }

        // null waits a frame, WaitForSeconds waits scaled time.
        internal static void resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, frame, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // Each object with a Rigidbody and a BoxCollider against each BoxCollider without one.
        static void physics(List<GameObject> scene)
        {
            var now = new HashSet<(GameObject, GameObject)>();
            List<GameObject> boxes = scene.Where(o => o.GetComponent<BoxCollider>() != null).ToList();
            List<GameObject> still = boxes.Where(o => o.GetComponent<Rigidbody>() == null).ToList();
            foreach (GameObject a in boxes.Except(still))
                foreach (GameObject b in still)
                    if (a.GetComponent<BoxCollider>().overlaps(b.GetComponent<BoxCollider>(), out Vector3 middle))
                    {
                        now.Add((a, b));
                        tell(a, b, touching.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter", new ContactPoint { point = middle });
                    }
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair))) tell(a, b, "OnCollisionExit");
            touching = now;
        }

        static void tell(GameObject a, GameObject b, string message, params ContactPoint[] contacts)
        {
            var collision = new Collision { contacts = contacts };
            foreach (Component c in a.components.Concat(b.components).ToList()) c.send(message, collision);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode { W, A, S, D, Space, LeftShift, Q, F5, F6, LeftControl, R, Return, Mouse0, Mouse1 }

    public static class Input
    {
        // Set by the start: the keys held this frame and the mouse movement.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector2 mouse;
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // Only on the first frame that the key is held.
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            "Mouse X" => mouse.x,
            "Mouse Y" => mouse.y,
            _ => 0
        };

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        internal static void endFrame() => heldBefore = new HashSet<KeyCode>(held);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        // The game's log goes to standard error; standard output is what the screen shows.
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    // There is no renderer: gizmos draw nothing.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) { }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
