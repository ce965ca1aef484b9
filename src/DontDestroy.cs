/*
 * Keeps this object across scene loads, destroying it instead when another instance of this
 * component exists.
 */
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
		DontDestroyOnLoad(gameObject);
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
		}
	}

	public void Main()
	{
	}
}
