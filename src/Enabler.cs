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
		UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
		Type type;
		type = this.GetType();
		// Same keep-first rule as DontDestroy: any second instance destroys itself.
		if (UnityEngine.Object.FindObjectsOfType(type).Length > 1)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public void ActivateObjects()
	{
		// gameManager must be assigned; it is activated only when this is called.
		gameManager.SetActive(true);
	}

	public void Main()
	{
	}
}
