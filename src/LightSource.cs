using System;
using UnityEngine;

//Generic Light Script (PingPong - Changing the Radius of the Light)

[Serializable]
public class LightSource : MonoBehaviour
{
	public void Update()
	{
		float scale;
		// Time.time / 3 slows the swing: x scale moves from 5.1 to 5.56 and back, one way every
		// 1.38 s.
		scale = PingPong(Time.time / 3, 5.1f, 5.56f);
		Vector3 tempVect = gameObject.transform.localScale;
		// Only x changes; y and z keep their current values.
		tempVect.x = scale;
		gameObject.transform.localScale = tempVect;
	}

	public float PingPong(float aValue, float aMin, float aMax)
	{
		return (Mathf.PingPong(aValue, aMax - aMin) + aMin);
	}

	public void Main()
	{
	}
}
