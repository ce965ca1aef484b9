using System;
using UnityEngine;

//Fade Screen: a black full-screen overlay on the object tagged MainCamera

[Serializable]
public class FadeScreen : MonoBehaviour
{
	public float fadeSpeed;

	private float direction;

	public FadeScreen()
	{
		fadeSpeed = 1;
	}

	public void fadeIn()
	{
		// From opaque to clear.
		SetAlpha(1);
		direction = -1;
	}

	public void fadeOut()
	{
		// From clear to opaque.
		direction = 1;
	}

	public void Update()
	{
		SetAlpha(Mathf.Clamp(guiTexture.color.a + direction * Time.deltaTime * fadeSpeed, 0, 1));
	}

	private void SetAlpha(float alpha)
	{
		Color tempColor;
		tempColor = guiTexture.color;
		tempColor.a = alpha;
		guiTexture.color = tempColor;
	}

	public void Main()
	{
	}
}
