/*
 * Persists across scene loads as a single instance, discarding later copies, and switches on
 * gameManager when ActivateObjects is called.
 */
using System;
using UnityEngine;

/*
Singleton Enabler Component
*/

[Serializable]
public class Enabler : MonoBehaviour
{
	public GameObject gameManager;

	public void Start()
	{
		DontDestroyOnLoad(gameObject);
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
		}
	}

	public void ActivateObjects()
	{
		gameManager.SetActive(true);
	}

	public void Main()
	{
	}
}
