/*
 * Switches a character between an idle object, driven by an animator STATUS value, and a dance
 * object with music, in response to touches and string-argument calls. Each state also swaps the
 * light culling masks. Smile and Dance schedule Reset, which returns to idle. The quality routines
 * step the quality level down until the frame rate is acceptable, then report the level to the
 * Android activity.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class MikuHandler : MonoBehaviour
{
	public Animator mAnimator;

	public Animator mDanceAnim;

	public Camera mCam;

	public GameObject mIdle;

	public GameObject mDance;

	public AudioSource mAudio;

	public Light mLight;

	public Light mAssistLight;

	public FPSCounter mfps;

	public GyroCam mGyro;

	private void Start()
	{
		mAnimator = GetComponent<Animator>();
		InitCall();
	}

	private void Update()
	{
		DetectTouch();
	}

	/// <summary>
	/// Only touches in the Began phase count, and a hit is matched by name, so any object with this
	/// object's name triggers Smile.
	/// </summary>
	private void DetectTouch()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase != TouchPhase.Began)
			{
				continue;
			}
			Ray ray = mCam.ScreenPointToRay(touch.position);
			if (Physics.Raycast(ray, out RaycastHit hitInfo) && hitInfo.transform.name == gameObject.name)
			{
				Smile(string.Empty);
			}
		}
	}

	public void Speak(string s)
	{
		mIdle.SetActive(value: true);
		mDance.SetActive(value: false);
		mAnimator.SetInteger("STATUS", 2);
		mAudio.Stop();
		// Culling masks are layer bitmasks: 256 is layer 8 and 513 is layers 0 and 9. Dance uses
		// 768 for layers 8 and 9, and 1 for layer 0.
		mLight.cullingMask = 256;
		mAssistLight.cullingMask = 513;
	}

	public void Idle(string s)
	{
		mIdle.SetActive(value: true);
		mDance.SetActive(value: false);
		mAnimator.SetInteger("STATUS", 0);
		mAudio.Stop();
		mLight.cullingMask = 256;
		mAssistLight.cullingMask = 513;
	}

	public void Smile(string s)
	{
		mIdle.SetActive(value: true);
		mDance.SetActive(value: false);
		mAnimator.SetInteger("STATUS", 1);
		// Cancelling first means repeated taps restart the half-second timer instead of queueing
		// several resets.
		CancelInvoke("Reset");
		Invoke("Reset", 0.5f);
		mAudio.Stop();
		mLight.cullingMask = 256;
		mAssistLight.cullingMask = 513;
	}

	public void Reset()
	{
		mIdle.SetActive(value: true);
		mDance.SetActive(value: false);
		Idle(string.Empty);
		mAudio.Stop();
		mLight.cullingMask = 256;
		mAssistLight.cullingMask = 513;
	}

	public void Dance(string s)
	{
		mDance.SetActive(value: true);
		mIdle.SetActive(value: false);
		// Normalized time 0 restarts the clip from its start on every call.
		mDanceAnim.Play("Dance", -1, 0f);
		mAudio.Play();
		// This also drops a pending Smile reset, so the dance runs its full 219 seconds before
		// Reset returns to idle.
		CancelInvoke("Reset");
		Invoke("Reset", 219f);
		mLight.cullingMask = 768;
		mAssistLight.cullingMask = 1;
	}

	public void SetQualityLevel(string l)
	{
		// int.Parse throws on non-numeric text, and the clamp keeps the result within the six
		// levels that ChangeQuality cycles through.
		int level = Mathf.Clamp(int.Parse(l), 0, 5);
		QualitySettings.SetQualityLevel(level, applyExpensiveChanges: true);
	}

	public void ChangeQuality()
	{
		int qualityLevel = QualitySettings.GetQualityLevel();
		// For example, level 3 becomes 8, and 8 mod 6 gives 2, one level lower.
		qualityLevel += 5;
		// Adding 5, not subtracting 1, wraps 0 to 5, since C# remainder keeps the sign.
		qualityLevel %= 6;
		QualitySettings.SetQualityLevel(qualityLevel, applyExpensiveChanges: true);
	}

	public void AutoDetectQuality(string s)
	{
		SetQualityLevel(s);
		Invoke("fpsTest", 1f);
	}

	/// <summary>
	/// Once a second this drops one level until the frame rate passes 30 or level 0 is reached,
	/// then reports the level to the activity.
	/// </summary>
	public void fpsTest()
	{
		if (mfps.m_CurrentFps > 30 || QualitySettings.GetQualityLevel() == 0)
		{
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidJavaObject.Call("setCurrentQualityLevel", QualitySettings.GetQualityLevel());
				}
			}
			return;
		}
		ChangeQuality();
		Invoke("fpsTest", 1f);
	}

	public void InitCall()
	{
		// Called from Start, this tells the Android activity that Unity is ready. It relies on
		// Android's UnityPlayer class.
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("UnityReady", string.Empty);
			}
		}
	}

	public void ToogleGyro(string s)
	{
		// The argument is ignored. The accumulated rotation is kept while the gyro is disabled.
		mGyro.isEnabled = !mGyro.isEnabled;
	}
}
