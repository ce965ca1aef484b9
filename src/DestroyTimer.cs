/*
 * Destroys this game object timer seconds after Start runs.
 */
using System;
using UnityEngine;

//Destroy Timer

[Serializable]
public class DestroyTimer : MonoBehaviour
{
	public float timer;

	public void Start()
	{
		Destroy(gameObject, timer);
	}

	public void Main()
	{
	}
}
