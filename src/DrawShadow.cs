/*
 * Each frame puts render texture t on this renderer's material, and also draws it 100 pixels
 * square at the screen's top-left.
 */
using UnityEngine;

public class DrawShadow : MonoBehaviour
{
	public RenderTexture t;

	public Renderer r;

	private void Start()
	{
		r = GetComponent<Renderer>();
	}

	private void Update()
	{
		r.material.mainTexture = t;
	}

	private void OnGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, 100f, 100f), t);
	}
}
