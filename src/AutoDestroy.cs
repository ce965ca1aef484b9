/*
 * Removes this object once it is more than 500 units from the player's distanceTravelled point,
 * checked every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoDestroy : MonoBehaviour
{
	private GameObject player;

	private Vector3 distanceTravelled;

	private float dist;

	public void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public void Update()
	{
		float distance;
		distance = Vector3.Distance(transform.position, player.GetComponent<Player>().distanceTravelled);
		// Distance is measured in all three axes; an object at z 0 with that point at z 501 is 501
		// away and is removed.
		if (distance > 500)
		{
			gameObject.DestroyAPS();
		}
	}

	public void Main()
	{
	}
}
