/*
 * Holds a target object and a fade speed that defaults to 3, with no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeImage : MonoBehaviour
{
	public GameObject target;

	public float fadeSpeed;

	private bool fadeIn;

	public FadeImage()
	{
		fadeSpeed = 3;
	}

	public void Main()
	{
	}
}
