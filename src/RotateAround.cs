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
		// Rotation starts only after delay seconds have accumulated since the component began.
		timer += Time.deltaTime;
		if(timer >= delay)
		{
			if(rotateY == true)
			{
			    var v3 = transform.localEulerAngles;
			    // Increments are in degrees per second, scaled by the physics step.
			    v3.y = transform.localEulerAngles.y + Time.deltaTime * speedY;
			    transform.localEulerAngles = v3;
			}
			
			if(rotateZ == true)
			{
			    var v31 = transform.localEulerAngles;
			    v31.z = transform.localEulerAngles.z + Time.deltaTime * speedZ;
			    transform.localEulerAngles = v31;
			}
		}
	}
}
