/*
 * Cycles through the credits strings on the attached GUIText. Each one fades in, holds four
 * seconds, fades out, then pauses 0.8 seconds before the next. FadeIn and FadeOut start each other
 * in turn, so the cycle never ends.
 */
using System;
using System.Collections;
using UnityEngine;

//Credits GUI

[Serializable]
public class CreditsGUI : MonoBehaviour
{
	public int fadeSpeed;

	public string[] credits;

	private int i;

	public CreditsGUI()
	{
		fadeSpeed = 15;
	}

	public void Start()
	{
		StartCoroutine(FadeIn());
	}

	public IEnumerator FadeIn()
	{
		while (guiText.color.a < 1)
		{
			float tempAlpha;
			// At fadeSpeed 15, alpha rises 1.5 per second, so a full fade takes about two thirds
			// of a second.
			tempAlpha = guiText.color.a + 0.1f * Time.deltaTime * fadeSpeed;
			Color tempColor;
			tempColor = guiText.color;
			tempColor.a = tempAlpha;
			guiText.color = tempColor;
			yield return null;
		}
		yield return new WaitForSeconds(4);
		StartCoroutine(FadeOut());
	}

	public IEnumerator FadeOut()
	{
		while (guiText.color.a > 0)
		{
			float tempAlpha;
			tempAlpha = guiText.color.a - 0.1f * Time.deltaTime * fadeSpeed;
			Color tempColor;
			tempColor = guiText.color;
			tempColor.a = tempAlpha;
			guiText.color = tempColor;
			yield return null;
		}
		yield return new WaitForSeconds(0.8f);
		// The index wraps, so with three credits it goes 1, 2, then 0.
		if (i < credits.Length - 1)
		{
			i++;
		}
		else
		{
			i = 0;
		}
		guiText.text = credits[i];
		CallFadeIn();
	}

	public void CallFadeIn()
	{
		StartCoroutine(FadeIn());
	}

	public void Main()
	{
	}
}
