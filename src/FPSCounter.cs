/*
 * Shows the average frame rate on the attached GUIText, refreshed every updateInterval seconds,
 * and disables itself at start if no GUIText is present.
 */
using System;
using UnityEngine;

[Serializable]
public class FPSCounter : MonoBehaviour
{
	public float updateInterval;

	private float accum;

	private int frames;

	private float timeleft;

	public FPSCounter()
	{
		updateInterval = 0.5f;
	}

	public void Start()
	{
		if (!gameObject.GetComponent<GUIText>())
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
		}
		else
		{
			timeleft = updateInterval;
		}
	}

	public void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate scaled by timeScale, so a 0.02 second frame at scale 1 adds
		// 50.
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		if (!(timeleft > 0))
		{
			gameObject.GetComponent<GUIText>().text = (accum / frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public void Main()
	{
	}
}
