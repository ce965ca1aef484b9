/*
 * PingPong gives a value that moves back and forth between aMin and aMax.
 */
using System;
using UnityEngine;

//Embers Handler Script

[Serializable]
public class Embers : MonoBehaviour
{
	public float PingPong(float aValue, float aMin, float aMax)
	{
		return (Mathf.PingPong(aValue, aMax - aMin) + aMin);
	}

	public void Main()
	{
	}
}
