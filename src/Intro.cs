/*
 * Fades the screen in at start, then, after 3.5 seconds or on any key press, fades it out and
 * loads scene index 1 two seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Intro : MonoBehaviour
{
	public float timer;

	private bool canPress;

	public Intro()
	{
		timer = 3.5f;
		canPress = true;
	}

	public void Start()
	{
		GameObject.FindWithTag("MainCamera").GetComponent<FadeScreen>().fadeIn();
	}

	public void Update()
	{
		timer -= Time.deltaTime;
		if ((Input.anyKeyDown || timer <= 0) && canPress)
		{
			// Cleared so the fade-out coroutine starts only once, even though timer keeps falling
			// every frame.
			canPress = false;
			StartCoroutine(FadeIntro());
		}
	}

	public IEnumerator FadeIntro()
	{
		GameObject.FindWithTag("MainCamera").GetComponent<FadeScreen>().fadeOut();
		yield return new WaitForSeconds(2);
		Application.LoadLevel(1);
	}

	public void Main()
	{
	}
}
