/*
 * Each frame keeps this object's z fixed 50 units behind the player's z, leaving x and y
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraRestriction : MonoBehaviour
{
	private Transform myTransform;

	public GameObject player;

	public void Start()
	{
		myTransform = transform;
	}

	public void Update()
	{
		float z;
		// For example, a player at z 120 puts this object at z 70.
		z = player.transform.position.z - 50;
		Vector3 tempVect = transform.position;
		tempVect.z = z;
		transform.position = tempVect;
	}

	public void Main()
	{
	}
}
