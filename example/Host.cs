/*
 * Builds a headless scene around a MikuHandler and drives it from console lines. Load empties the
 * shared scene and wires the new objects into the handler's fields, so it must run first. Main
 * maps each line to accelerometer input, a one-frame touch, simulated frames, or a SendMessage to
 * the character, then runs one frame and prints a status line.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public static class Host
{
	public static MikuHandler Load()
	{
		GameObject.scene.Clear();
		// The constructors add these to the scene in this order, so the character, camera and
		// shadow sit at indices 0, 1 and 2.
		GameObject character = new GameObject("Character"), camera = new GameObject("Camera"), shadow = new GameObject("Shadow");
		// Covers x 100 to 300 and y 100 to 500, so a touch at (150, 200) hits it and one at (50,
		// 50) misses.
		character.AddComponent<Collider>().rect = new Rect(100f, 100f, 200f, 400f);
		MikuHandler handler = character.AddComponent<MikuHandler>();
		handler.mAnimator = character.AddComponent<Animator>();
		handler.mAudio = character.AddComponent<AudioSource>();
		handler.mIdle = new GameObject("Idle model");
		handler.mDance = new GameObject("Dance model");
		handler.mDance.SetActive(false);
		handler.mDanceAnim = handler.mDance.AddComponent<Animator>();
		handler.mLight = new GameObject("Light").AddComponent<Light>();
		handler.mAssistLight = new GameObject("Assist light").AddComponent<Light>();
		handler.mfps = new GameObject("FPS counter").AddComponent<FPSCounter>();
		handler.mCam = camera.AddComponent<Camera>();
		handler.mGyro = camera.AddComponent<GyroCam>();
		handler.mGyro.restrictionMin = handler.mGyro.restrictionMax = new Vector2(30f, 20f);
		shadow.AddComponent<Renderer>();
		shadow.AddComponent<DrawShadow>().t = new RenderTexture();
		return handler;
	}

	public static void Wait(float seconds, float fps = 60f)
	{
		// The do-while runs at least one frame, even when seconds is 0, and stops once simulated
		// time passes the end.
		float end = MonoBehaviour.time + seconds;
		do
		{
			MonoBehaviour.Frame(1f / fps);
		}
		while (MonoBehaviour.time < end);
	}

	public static void Touch(float x, float y)
	{
		// The touch exists during exactly one frame.
		Input.touches.Add(new Touch(TouchPhase.Began, new Vector2(x, y)));
		Wait(0f);
		Input.touches.Clear();
	}

	/// <summary>
	/// STATUS reads as 0 while the animator has never set it.
	/// </summary>
	public static string Status(MikuHandler handler) => $"STATUS {handler.mAnimator.integers.GetValueOrDefault("STATUS")}, dance {handler.mDance.activeSelf}, music {handler.mAudio.isPlaying}, lights {handler.mLight.cullingMask}/{handler.mAssistLight.cullingMask}, quality {QualitySettings.GetQualityLevel()}, camera {handler.mGyro.transform.localEulerAngles}, overlays {GUI.drawn.Count}, calls {string.Join(" ", AndroidJavaObject.calls)}";

	public static void Main()
	{
		MikuHandler handler = Load();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split(' ');
			try
			{
				switch (words[0])
				{
					case "tilt":
						Input.acceleration = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
						break;
					case "touch":
						Touch(float.Parse(words[1]), float.Parse(words[2]));
						break;
					case "wait":
						Wait(float.Parse(words[1]), words.Length > 2 ? float.Parse(words[2]) : 60f);
						break;
					default:
						// The second word, or null when the line has none, becomes the argument.
						handler.gameObject.SendMessage(words[0], words.ElementAtOrDefault(1));
						break;
				}
			}
			catch (Exception exception)
			{
				Console.WriteLine(exception.Message);
			}
			// This frame runs even after a failed command, so the status always reflects one more
			// frame.
			Wait(0f);
			Console.WriteLine(Status(handler));
			// Clearing here makes each status line list only the calls made by that command.
			AndroidJavaObject.calls.Clear();
		}
	}
}
