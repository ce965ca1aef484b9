/*
 * Spins the object about its local y and/or z axis at speedY and speedZ degrees per second once
 * delay seconds have passed.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
	public float speedY;
	public float speedZ;
	public bool rotateY;
	public bool rotateZ;

	public float delay;
	private float timer;

	public void FixedUpdate()
	{
		// The timer keeps growing past delay, so once started the spin never stops.
		timer += Time.deltaTime;
		if(timer >= delay)
		{
			if(rotateY == true)
			{
			    var angles = transform.localEulerAngles;
			    angles.y = transform.localEulerAngles.y + Time.deltaTime * speedY;
			    transform.localEulerAngles = angles;
			}
			
			if(rotateZ == true)
			{
			    var angles = transform.localEulerAngles;
			    angles.z = transform.localEulerAngles.z + Time.deltaTime * speedZ;
			    transform.localEulerAngles = angles;
			}
		}
	}
}
