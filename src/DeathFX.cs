/*
 * Each frame copies the player's z onto this object, so it keeps pace along z while x and y stay
 * put.
 */
using System;
using UnityEngine;

[Serializable]
public class DeathFX : MonoBehaviour
{
	private GameObject player;

	public void Start()
	{
		player = GameObject.FindWithTag("Player");
	}

	public void Update()
	{
		float z;
		z = player.transform.position.z;
		Vector3 tempVect = transform.position;
		tempVect.z = z;
		transform.position = tempVect;
	}

	public void Main()
	{
	}
}
