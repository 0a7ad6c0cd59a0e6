// A plain stand-in of the Unity engine, written for running the game's scripts here.
// Engine is the host's side: the scene, the held keys and the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new();
        public static readonly HashSet<KeyCode> keys = new();
        public static readonly List<GameObject> roots = new();
        internal static readonly List<Object> doomed = new();
        static readonly List<(double due, Action act)> timers = new();
        static readonly HashSet<MonoBehaviour> started = new();
        static HashSet<(Collider, Collider)> touching = new();
        static double clock;

        // A prefab is kept out of the scene: not started, updated or touched.
        public static void KeepOut(GameObject prefab) => roots.Remove(prefab);

        public static List<GameObject> Objects() => roots.SelectMany(Tree).ToList();

        static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);

        internal static List<T> All<T>() => Objects().SelectMany(g => g.components.OfType<T>()).ToList();

        internal static void After(float delay, Action act) => timers.Add((clock + delay, act));

        internal static void Clear()
        {
            roots.Clear();
            doomed.Clear();
            timers.Clear();
            started.Clear();
            touching.Clear();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour script in All<MonoBehaviour>())
                if (started.Add(script)) script.Call("Start");
            Contacts();
            CallStarted("FixedUpdate");
            foreach (Rigidbody body in All<Rigidbody>()) body.Step(Time.fixedDeltaTime);
            CallStarted("Update");
            CallStarted("LateUpdate");
            var due = timers.Where(t => t.due <= clock + 1e-6).ToList(); // a margin for rounding
            timers.RemoveAll(due.Contains);
            foreach (var timer in due) timer.act();
            foreach (Object obj in doomed.ToList()) Kill(obj);
            doomed.Clear();
            clock += Time.fixedDeltaTime;
        }

        static void CallStarted(string method)
        {
            foreach (MonoBehaviour script in All<MonoBehaviour>().Where(started.Contains)) script.Call(method);
        }

        static void Contacts()
        {
            List<Collider> all = All<Collider>();
            HashSet<(Collider, Collider)> now = new();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.Touches(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    // Any two overlapping colliders get an enter message here, with or without a
                    // Rigidbody, and no OnCollisionExit is ever sent; Unity needs a Rigidbody on
                    // one of the two and also sends collision exit.
                    Send(a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", a, b);
                }
            foreach (var (a, b) in touching)
                if ((a.isTrigger || b.isTrigger) && !now.Contains((a, b)) && !now.Contains((b, a)))
                    Send("OnTriggerExit", a, b);
            touching = now;
        }

        static void Send(string message, Collider a, Collider b)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            a.gameObject.SendMessage(message, trigger ? b : new Collision { gameObject = b.gameObject });
            b.gameObject.SendMessage(message, trigger ? a : new Collision { gameObject = a.gameObject });
        }

        static void Kill(Object obj)
        {
            if (obj is Component component) component.gameObject.components.Remove(component);
            else if (obj is GameObject child && child.transform.parent != null) child.transform.parent.children.Remove(child.transform);
            else roots.Remove((GameObject)obj);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Clears the scene and runs the builder that the host registered under the name.
        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            active = new Scene { name = sceneName };
            // The builder runs at once, and a name that was never registered throws
            // KeyNotFoundException; Unity loads scenes from the build settings and only on the
            // next frame.
            Engine.scenes[sceneName]();
        }
    }
}
