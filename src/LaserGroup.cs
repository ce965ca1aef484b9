/*
 * Flips each laser in the group between on and off, switching its collider and renderer together.
 * A flip happens only when laserTimer has run out and safetyTimer has fallen to -1 or below. Each
 * flip refills laserTimer from laserResetTimer.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserGroup : MonoBehaviour
{
	public GameObject[] lasers;

	public float safetyTimer;

	public float laserTimer;

	public float laserResetTimer;

	public void Start()
	{
	}

	public void FixedUpdate()
	{
		laserTimer -= Time.deltaTime;
		safetyTimer -= Time.deltaTime;
		if (!(laserTimer > 0) && !(safetyTimer > -1))
		{
			laserTimer = laserResetTimer;
			float safety = safetyTimer;
			for (int i = 0; i < lasers.Length; i++)
			{
				if (lasers[i].collider.enabled)
				{
					safetyTimer = -1;
					lasers[i].collider.enabled = false;
					lasers[i].renderer.enabled = false;
				}
				else if (!(safety > -1))
				{
					// If this laser is the last one processed, the value 0 makes the next flip
					// wait until safetyTimer has fallen at least one more second.
					safetyTimer = 0;
					lasers[i].collider.enabled = true;
					lasers[i].renderer.enabled = true;
				}
			}
		}
	}

	public void Main()
	{
	}
}
