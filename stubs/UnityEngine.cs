// Stand-in for the Unity engine and UnityEngine.UI: the members that src/ calls, and the frame loop (Engine)
// that Unity runs: Start once, then each frame Update, the running coroutines and OnGUI twice. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using SkiaSharp;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // Unloads the scene: its objects, behaviours and coroutines.
        public static void NewScene()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            started.Clear();
        }

        // Runs frames for this long, and on until the running coroutines end.
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < seconds / FrameTime || coroutines.Count > 0; frame++)
            {
                // Start and Update go to every registered behaviour here, whether enabled or
                // active or not, unlike Unity, which skips disabled behaviours and inactive
                // objects.
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (started.Add(b))
                        Call(b, "Start");
                }
                foreach (MonoBehaviour b in behaviours.ToArray())
                    Call(b, "Update");
                foreach (IEnumerator routine in coroutines.ToArray())
                {
                    // Any yield other than an unfinished WWW resumes on the next frame, so a
                    // yielded wait of any other kind lasts one frame, unlike in Unity.
                    if (routine.Current is WWW www && !www.isDone)
                        continue;
                    coroutines.Remove(routine);
                    Resume(routine);
                }
                // As Unity's, OnGUI runs more than once a frame: for the layout, then the repaint.
                for (int guiEvent = 0; guiEvent < 2; guiEvent++)
                {
                    foreach (MonoBehaviour b in behaviours.ToArray())
                        Call(b, "OnGUI");
                }
                Thread.Sleep(20);
                Time.time += FrameTime;
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    coroutines.Add(routine);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        // Calls a public or private method by name, and logs what it throws, as Unity does.
        public static void Call(object target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                info?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only removes a GameObject from the scene list: its behaviours keep getting frames, and a
        /// Component passed in is left as it is, unlike Unity, which destroys both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                Engine.objects.Remove(go);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag that Find and activeInHierarchy read; unlike in Unity, the object's
        /// behaviours still get Start, Update and OnGUI.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour b)
                Engine.behaviours.Add(b);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; unlike in Unity, a path with slashes finds nothing.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }
    }

    public class Camera : Component
    {
        public RenderTexture targetTexture;

        /// <summary>
        /// Gives the first camera in the scene list, whatever its tag, unlike Unity, which looks
        /// for the camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Renders nothing: there is no scene to draw.
        public void Render()
        {
        }
    }

    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        ARGB32
    }

    public class Texture2D : Texture
    {
        private readonly SKBitmap pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            pixels = new SKBitmap(width, height);
            pixels.Erase(SKColors.Transparent);
        }

        // The stand-in camera renders nothing, so the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using (SKData png = pixels.Encode(SKEncodedImageFormat.Png, 100))
                return png.ToArray();
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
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

    public static class Screen
    {
        /// <summary>
        /// A fixed size that any code can change, unlike Unity's read-only Screen size.
        /// </summary>
        public static int width = 360;
        public static int height = 640;
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CardPlay");

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath).FullName; }
            set { dataPath = value; }
        }

        // The phone would open its browser here.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value.ToString();
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WWWForm
    {
        /// <summary>
        /// Always sent as multipart form data, unlike Unity, which sends a form without binary data
        /// URL-encoded.
        /// </summary>
        internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

        public void AddField(string fieldName, string value)
        {
            content.Add(new StringContent(value), fieldName);
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            content.Add(new ByteArrayContent(contents), fieldName, "file.dat");
        }
    }

    // Real HTTP through HttpClient, whose default proxy follows the setting http_proxy.
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly System.Threading.Tasks.Task<HttpResponseMessage> request;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public WWW(string url, WWWForm form)
        {
            request = client.PostAsync(url, form.content);
        }

        public bool isDone => request.IsCompleted;

        public string error
        {
            get
            {
                if (!request.IsCompleted)
                    return null;
                if (!request.IsCompletedSuccessfully)
                    return request.Exception?.GetBaseException().Message ?? "canceled";
                HttpResponseMessage response = request.Result;
                return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
            }
        }

        // As Unity's, reading an unfinished request throws.
        public byte[] bytes
        {
            get
            {
                if (!request.IsCompleted)
                    throw new InvalidOperationException("WWW is not ready downloading yet");
                return request.IsCompletedSuccessfully ? request.Result.Content.ReadAsByteArrayAsync().Result : new byte[0];
            }
        }

        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public static class AndroidJNI
    {
        public static void AttachCurrentThread()
        {
        }
    }

    // Reaches the host app's classes by their names: the stand-ins in Android.cs.
    public class AndroidJavaObject : IDisposable
    {
        private readonly Type type;

        /// <summary>
        /// Looks up a .NET type of this name and throws if none exists; unlike Unity's, no Java
        /// object is made, and Dispose does nothing.
        /// </summary>
        public AndroidJavaObject(string className)
        {
            type = Type.GetType(className, true);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)type.GetField(fieldName).GetValue(null);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            type.GetMethod(methodName).Invoke(null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)type.GetMethod(methodName).Invoke(null, args);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public Text textComponent;

        // As Unity's, setting the field's text also sets the text of its text component.
        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }
    }
}
