using System;
using UnityEngine;

/*
Dont Destroy On Load Component
*/

[Serializable]
public class DontDestroy : MonoBehaviour
{
	public void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
		Type type;
		type = this.GetType();
		// Keeps the first instance; a later copy, such as one from a reloaded scene, destroys
		// itself.
		if (UnityEngine.Object.FindObjectsOfType(type).Length > 1)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public void Main()
	{
	}
}
