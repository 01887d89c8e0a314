// A stand-in for the Unity engine, written for this project: the frame loop, the physics step, time,
// input, scenes and the application. Engine is the part that the host program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        // How each scene name is built: the host fills this in.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        internal static List<Pending> pending = new List<Pending>();
        internal static string sceneToLoad;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();

        // An Invoke (method) or a coroutine (routine), due at a time.
        internal class Pending {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float at;
        }

        // Starts the game afresh at time 0 with the named scene.
        public static void Start(string scene) {
            Time.time = 0;
            Input.values.Clear();
            Input.previous.Clear();
            Application.isEditor = false;
            Application.quitCalled = false;
            Load(scene);
        }

        static void Load(string scene) {
            foreach (var g in objects.ToArray()) Object.Destroy(g);
            fresh.Clear();
            pending.Clear();
            contacts.Clear();
            triggers.Clear();
            sceneToLoad = null;
            scenes[scene]();
        }

        public static void Frame() {
            Time.time += Time.deltaTime;
            var born = fresh.ToArray();
            fresh.Clear();
            // Awake and Start both run at the start of the first Frame after AddComponent. Unity
            // calls Awake as the component is created and Start just before its first Update.
            foreach (var b in born) b.Call("Awake");
            foreach (var b in born) b.Call("Start");
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) if (b.enabled) b.Call("FixedUpdate");
            Step();
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) if (b.enabled) b.Call("Update");
            foreach (var p in pending.Where(p => p.at <= Time.time + 0.001f).ToArray()) {
                pending.Remove(p);
                if (p.owner.destroyed) continue;
                // A due Invoke goes to every behaviour on the object that declares the method.
                // Unity calls it only on the behaviour that invoked it.
                if (p.method != null) p.owner.gameObject.Send(p.method);
                else Resume(p);
            }
            if (sceneToLoad != null) Load(sceneToLoad);
            Input.previous = new Dictionary<string, float>(Input.values);
        }

        internal static void Resume(Pending p) {
            if (!p.routine.MoveNext()) return;
            p.at = Time.time + (p.routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
            pending.Add(p);
        }

        // Moves the bodies, holds or breaks the joints, then reports the collisions and triggers that begin.
        static void Step() {
            var solid = Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !c.isTrigger).ToArray();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) {
                var a = body.added + (body.useGravity ? Physics.gravity : Vector3.zero);
                body.added = Vector3.zero;
                if (body.isKinematic || body.destroyed) continue;
                var joint = Object.FindObjectsOfType<FixedJoint>().FirstOrDefault(j => j.connectedBody == body);
                var force = (a * body.mass).magnitude;
                if (joint && force > joint.breakForce) {
                    joint.gameObject.Send("OnJointBreak", force);
                    Object.Destroy(joint);
                }
                else if (joint) continue;
                body.velocity += a * Time.deltaTime;
                var move = body.velocity * Time.deltaTime;
                // Only the colliders on the body's own object move with it.
                var blocked = false;
                foreach (var c in solid.Where(c => c.gameObject == body.gameObject))
                    foreach (var o in solid.Where(o => o.gameObject != body.gameObject && c.Overlaps(o, move))) {
                        touching.Add((c, o));
                        blocked = true;
                    }
                if (blocked) body.velocity = Vector3.zero;
                else body.transform.position += move;
            }
            foreach (var (c, o) in touching.Except(contacts).ToArray()) Tell("OnCollisionEnter", c, o);
            contacts = touching;

            var all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            var inside = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].attachedRigidbody != all[j].attachedRigidbody && all[i].Overlaps(all[j], Vector3.zero)) inside.Add((all[i], all[j]));
            // Only entries are sent, with no OnTriggerStay or OnTriggerExit, and a pair needs no
            // Rigidbody. Unity sends all three messages, and only when one of the pair has a
            // Rigidbody.
            foreach (var (a, b) in inside.Except(triggers).ToArray()) Tell("OnTriggerEnter", a, b);
            triggers = inside;
        }

        static void Tell(string message, Collider a, Collider b) {
            var collision = message == "OnCollisionEnter";
            if (a && b) a.gameObject.Send(message, collision ? new Collision { collider = b } : b);
            if (a && b) b.gameObject.Send(message, collision ? new Collision { collider = a } : a);
        }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
    }

    public static class Input {
        // The values that the host holds for this frame, by name; a button is held while its value is not 0.
        public static Dictionary<string, float> values = new Dictionary<string, float>();
        internal static Dictionary<string, float> previous = new Dictionary<string, float>();

        /// <summary>
        /// A name that is not set gives 0 here, while Unity throws ArgumentException for an axis
        /// that is not defined.
        /// </summary>
        public static float GetAxisRaw(string axisName) => values.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0;
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && previous.GetValueOrDefault(buttonName) == 0;
        public static bool GetMouseButtonUp(int button) => !GetButton("Mouse" + button) && previous.GetValueOrDefault("Mouse" + button) != 0;
    }

    public static class Application {
        public static bool isWebPlayer;
        public static bool isEditor;
        public static int targetFrameRate;
        // Set by Quit, for the host to stop on.
        public static bool quitCalled;

        public static void Quit() { quitCalled = true; }
    }

    public struct Resolution {
        public int width, height;
    }

    public static class Screen {
        public static int width = 1280, height = 720;
        public static Resolution[] resolutions = { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor {
        public static CursorLockMode lockState;
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The scene is replaced at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
