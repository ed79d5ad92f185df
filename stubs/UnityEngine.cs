// Stand-in for the Unity engine (UnityEngine and its UI, Audio and SocialPlatforms parts), which
// does not run here: only the members that the game's scripts call, over a scene of tagged objects
// whose behaviours, Invokes and coroutines Engine.Frame() runs on a clock of 1/60 s a frame.
// Nothing is drawn or heard; the art is missing, so every sprite is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's main loop, which the engine would run: the scene's behaviours, Invokes and
    /// coroutines, one frame at a time.
    /// </summary>
    public static class Engine
    {
        private class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double time;
        }

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
        private static readonly List<Timed> invokes = new List<Timed>();
        private static readonly List<Timed> routines = new List<Timed>();
        private static int frames;

        private static double now
        {
            get { return frames / 60.0; }
        }

        /// <summary>
        /// Unloads the scene: its objects, behaviours, Invokes and coroutines go, and the clock
        /// starts again.
        /// </summary>
        public static void Clear()
        {
            GameObject.scene.Clear();
            behaviours.Clear();
            added.Clear();
            invokes.Clear();
            routines.Clear();
            frames = 0;
        }

        /// <summary>
        /// Takes an object out of the scene, so that it serves as a prefab for Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject obj)
        {
            GameObject.scene.Remove(obj);
            return obj;
        }

        /// <summary>
        /// Runs one frame of 1/60 s.
        /// </summary>
        public static void Frame()
        {
            frames++;
            Timed[] dueRoutines = routines.Where(r => r.time <= now).ToArray();
            MonoBehaviour[] starting = added.ToArray();
            added.Clear();
            behaviours.AddRange(starting);
            // Awake and Start both wait for the next frame and run for inactive objects too,
            // whereas Unity calls Awake as an active object is loaded or instantiated, and calls
            // neither for an object that stays inactive.
            foreach (MonoBehaviour b in starting)
            {
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in starting)
            {
                Call(b, "Start");
            }
            behaviours.RemoveAll(b => b.gameObject.destroyed);
            // Only the object's own activeSelf is checked, whereas Unity also skips behaviours
            // under an inactive parent and disabled behaviours.
            foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeSelf).ToArray())
            {
                Call(b, "Update");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeSelf).ToArray())
            {
                Call(b, "LateUpdate");
            }
            foreach (Timed t in invokes.Where(i => i.time <= now).OrderBy(i => i.time).ToArray())
            {
                if (invokes.Remove(t))
                {
                    Call(t.owner, t.method);
                }
            }
            // Due coroutines resume last, after LateUpdate and the Invokes, whereas Unity resumes
            // a WaitForSeconds after Update and before LateUpdate.
            foreach (Timed t in dueRoutines)
            {
                Resume(t);
            }
        }

        internal static void Add(MonoBehaviour b)
        {
            added.Add(b);
        }

        internal static void Invoke(MonoBehaviour b, string method, float delay)
        {
            invokes.Add(new Timed { owner = b, method = method, time = now + delay });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(t => t.owner == b && t.method == method);
        }

        internal static void StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            Timed t = new Timed { owner = b, routine = routine };
            routines.Add(t);
            Resume(t);
        }

        private static void Resume(Timed t)
        {
            // Here only destroying the owner stops its coroutines, whereas Unity also stops them
            // when the owner's object is deactivated.
            if (t.owner.gameObject.destroyed || !t.routine.MoveNext())
            {
                routines.Remove(t);
                return;
            }
            WaitForSeconds wait = t.routine.Current as WaitForSeconds;
            t.time = now + (wait == null ? 0 : wait.seconds);
        }

        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && !b.gameObject.destroyed)
            {
                m.Invoke(b, null);
            }
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies a GameObject into the scene with the same name and tag.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            // Only the name, tag, position and rotation are copied, and the name is kept
            // unchanged, whereas Unity clones every component and child and adds "(Clone)" to the
            // name.
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>
        /// Takes a GameObject and all below it out of the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject o = (GameObject)obj;
            foreach (Transform child in o.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            // Here destruction takes effect at once, and passing a component fails the cast,
            // whereas Unity delays destruction until after the current Update loop and can destroy
            // a single component.
            o.destroyed = true;
            o.transform.parent = null;
            GameObject.scene.Remove(o);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf { get; private set; }

        public Transform transform { get; private set; }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                Engine.Add(c as MonoBehaviour);
            }
            return c;
        }

        /// <summary>
        /// This object's own components first, then those of everything below it, in order.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!activeSelf && !includeInactive)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Inactive objects are returned too, whereas Unity returns only active ones.
            return scene.Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// The world rotation: the parent's carries its children.
        /// </summary>
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Animation : Component
    {
        /// <summary>
        /// This plays nothing, whereas Unity plays the named clip.
        /// </summary>
        public void Play(string animation)
        {
        }

        public void Stop()
        {
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// Each state's clip length in seconds, as its controller holds it.
        /// </summary>
        public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
        private string state = "";

        public void Play(string stateName)
        {
            // The state changes at once here, whereas Unity applies Play on its next update, so
            // state info read in the same frame still shows the old state.
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length;
            stateLengths.TryGetValue(state, out length);
            return new AnimatorStateInfo { length = length };
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public float mass;
    }

    public class HingeJoint2D : Component
    {
        public Vector2 connectedAnchor;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        public float volume;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Degrees about z, then x, then y, as the engine turns them.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            return Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        private static Quaternion Axis(float degrees, float x, float y, float z)
        {
            float s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(degrees * Math.PI / 360));
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// max is included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(random.Next(0x1000001) / (double)0x1000000);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
        public static int targetFrameRate;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// The save folder, made when it is first asked for.
        /// </summary>
        public static string persistentDataPath
        {
            // Here the folder is created on every read and the path can be set, whereas in Unity
            // this property is read-only.
            get { return Directory.CreateDirectory(dataPath).FullName; }
            set { dataPath = value; }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Resources
    {
        /// <summary>
        /// The art is missing: a blank sprite whose texture is named after the path's last part.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            return new Sprite { texture = new Texture2D { name = path.Split('/').Last() } };
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Lists are replaced, not added to.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
    }
}
