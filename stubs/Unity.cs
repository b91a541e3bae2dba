// A plain stand-in for the Unity engine and Standard Assets' FPSCounter: what src/ calls, and a plain frame loop.
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z);

	public record struct Rect(float x, float y, float width, float height)
	{
		public bool Contains(Vector2 point) => x <= point.x && point.x < x + width && y <= point.y && point.y < y + height;
	}

	public record struct Ray(Vector2 point);

	public record struct RaycastHit(Transform transform);

	public enum TouchPhase
	{
		Began
	}

	public record struct Touch(TouchPhase phase, Vector2 position);

	public class Texture;

	public class RenderTexture : Texture;

	public class Material
	{
		public Texture mainTexture;
	}

	public class GameObject
	{
		public static List<GameObject> scene = new();

		public string name;

		public bool activeSelf = true;

		public List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			AddComponent<Transform>();
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components)
			{
				MethodInfo method = component.GetType().GetMethod(methodName);
				// Components without the method are skipped silently, unlike Unity, whose default
				// SendMessage reports an error when no component receives it.
				method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public string name => gameObject.name;

		public Transform transform => GetComponent<Transform>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 localEulerAngles;
	}

	public class Renderer : Component
	{
		public Material material = new();
	}

	public class Collider : Component
	{
		public Rect rect;
	}

	public class Camera : Component
	{
		/// <summary>
		/// The ray only carries the screen point, unlike Unity, which projects it from the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector2 position) => new Ray(position);
	}

	public class Light : Component
	{
		public int cullingMask;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class Animator : Component
	{
		public Dictionary<string, int> integers = new();

		public string state;

		public void SetInteger(string name, int value) => integers[name] = value;

		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
	}

	public class MonoBehaviour : Component
	{
		public static float time, deltaTime;

		private List<(string name, float time)> invokes = new();

		private bool started;

		public void Invoke(string methodName, float delay) => invokes.Add((methodName, time + delay));

		public void CancelInvoke(string methodName) => invokes.RemoveAll(invoke => invoke.name == methodName);

		private void Run(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

		public static void Frame(float seconds)
		{
			deltaTime = seconds;
			time += seconds;
			GUI.drawn.Clear();
			foreach (MonoBehaviour script in GameObject.scene.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToList())
			{
				if (!script.started)
				{
					script.started = true;
					script.Run("Start");
				}
				script.Run("Update");
				foreach ((string name, float time) invoke in script.invokes.FindAll(invoke => invoke.time <= time))
				{
					if (script.invokes.Remove(invoke))
					{
						script.Run(invoke.name);
					}
				}
				script.Run("OnGUI");
			}
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// Hits the first active object whose Collider rect contains the point, unlike Unity,
			// which casts a 3D ray against collider shapes.
			hitInfo = new RaycastHit(GameObject.scene.FirstOrDefault(gameObject => gameObject.activeSelf && gameObject.GetComponent<Collider>()?.rect.Contains(ray.point) == true)?.GetComponent<Transform>());
			return hitInfo.transform != null;
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Atan2(float y, float x) => MathF.Atan2(y, x);

		/// <summary>
		/// Gives NaN when a equals b, unlike Unity, which returns 0.
		/// </summary>
		public static float InverseLerp(float a, float b, float value) => Clamp((value - a) / (b - a), 0f, 1f);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
	}

	public static class Input
	{
		public static Vector3 acceleration;

		public static List<Touch> touches = new();

		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index) => touches[index];
	}

	public static class QualitySettings
	{
		public static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;

		public static int GetQualityLevel() => level;
	}

	public static class GUI
	{
		public static List<(Rect position, Texture image)> drawn = new();

		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
	}

	public class AndroidJavaObject : IDisposable
	{
		public static List<string> calls = new();

		/// <summary>
		/// Returns a fresh T instead of reading the Java field.
		/// </summary>
		public T GetStatic<T>(string fieldName) where T : new() => new T();

		/// <summary>
		/// Records the call as text instead of calling into Java.
		/// </summary>
		public void Call(string methodName, params object[] args) => calls.Add($"{methodName}({string.Join(", ", args)})");

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}

namespace UnityStandardAssets.Utility
{
	public class FPSCounter : MonoBehaviour
	{
		public int m_CurrentFps => (int)MathF.Round(1f / deltaTime);
	}
}
