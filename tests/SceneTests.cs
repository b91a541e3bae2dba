/*
 * Each test builds a fresh scene through Host.Load, drives it with messages, touches and simulated
 * waits, and checks substrings of Host.Status.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
	/// <summary>
	/// The status fragment expected while idle: dance model inactive, music stopped, and both light
	/// masks at their idle values.
	/// </summary>
	private const string Idle = ", dance False, music False, lights 256/513";

	private readonly MikuHandler handler = Host.Load();

	private void Send(string message, string value = "") => handler.gameObject.SendMessage(message, value);

	private void AssertStatus(string expected) => Assert.Contains(expected, Host.Status(handler));

	[Fact]
	public void Start()
	{
		AndroidJavaObject.calls.Clear();
		Host.Wait(0f);
		AssertStatus("calls UnityReady()");
	}

	[Fact]
	public void Tap()
	{
		Host.Touch(50f, 50f);
		// (50, 50) lies outside the character's collider rect, so this touch misses the character.
		AssertStatus("lights 0/0");
		// Inside the collider rect of 100 to 300 by 100 to 500, so this touch hits.
		Host.Touch(150f, 200f);
		Host.Wait(0.45f);
		AssertStatus("STATUS 1" + Idle);
		Host.Wait(0.1f);
		AssertStatus("STATUS 0");
	}

	[Fact]
	public void Poses()
	{
		Send("Dance");
		Send("Speak");
		AssertStatus("STATUS 2" + Idle);
		Send("Idle");
		AssertStatus("STATUS 0" + Idle);
	}

	[Fact]
	public void Dance()
	{
		Send("Dance");
		Host.Wait(218.5f);
		AssertStatus("dance True, music True, lights 768/1");
		Assert.Equal("Dance", handler.mDanceAnim.state);
		Host.Wait(1f);
		AssertStatus("STATUS 0" + Idle);
	}

	[Fact]
	public void QualityByHand()
	{
		Send("SetQualityLevel", "9");
		Send("ChangeQuality");
		AssertStatus("quality 4");
		Send("SetQualityLevel", "0");
		Send("ChangeQuality");
		// The FormatException reaches the test because the stub invokes methods without wrapping
		// their exceptions.
		Assert.Throws<FormatException>(() => Send("SetQualityLevel", "high"));
		AssertStatus("quality 5");
	}

	[Fact]
	public void QualityByFrameRate()
	{
		Send("AutoDetectQuality", "3");
		Host.Wait(1f);
		AssertStatus("setCurrentQualityLevel(3)");
		Send("AutoDetectQuality", "3");
		Host.Touch(150f, 200f);
		Host.Wait(5f, 20f);
		AssertStatus("setCurrentQualityLevel(0)");
	}

	[Fact]
	public void Tilt()
	{
		Input.acceleration = new Vector3(1f, -0.5f, 0f);
		Host.Wait(0f);
		Send("ToogleGyro");
		Host.Wait(0f);
		AssertStatus("x = 1, y = 1,");
		Send("ToogleGyro");
		Host.Wait(1f);
		AssertStatus("x = 20, y = 30,");
	}

	[Fact]
	public void Shadow()
	{
		Host.Wait(0.1f);
		// Index 2 is the shadow object, from Load's creation order.
		DrawShadow shadow = GameObject.scene[2].GetComponent<DrawShadow>();
		Assert.Same(shadow.t, shadow.r.material.mainTexture);
		// GUI.drawn is cleared at the start of each frame, so only the last frame's single overlay
		// remains.
		Assert.Equal((new Rect(0f, 0f, 100f, 100f), shadow.t), Assert.Single(GUI.drawn));
	}
}
