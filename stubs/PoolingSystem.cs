// Stand-in for the object-pooling package that Player and AutoDestroy call: a small working pool.
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
	static PoolingSystem instance;
	readonly List<GameObject> pooled = new List<GameObject>();

	// The pool of the loaded level.
	public static PoolingSystem Instance
	{
		get
		{
			if (!instance) instance = (PoolingSystem)FindObjectsOfType(typeof(PoolingSystem))[0];
			return instance;
		}
	}

	// Hands out an inactive pooled copy of that name, else a new copy of original; placed and active.
	public GameObject InstantiateAPS(string name, Vector3 position, Quaternion rotation, GameObject original)
	{
		GameObject item = pooled.Find(g => g && g.name == name && !g.activeSelf);
		if (item == null)
		{
			item = (GameObject)Instantiate(original, position, rotation);
			pooled.Add(item);
		}
		item.transform.position = position;
		item.SetActive(true);
		return item;
	}
}

public static class PoolingSystemExtensions
{
	// Deactivates the object; one that came from the pool is then handed out again.
	public static void DestroyAPS(this GameObject gameObject)
	{
		gameObject.SetActive(false);
	}
}
