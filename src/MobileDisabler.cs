/*
 * Disables this component at start unless the game is running in the web player.
 */
using System;
using UnityEngine;

[Serializable]
public class MobileDisabler : MonoBehaviour
{
	public void Start()
	{
		if (!Application.isWebPlayer)
		{
			enabled = false;
		}
	}

	public void Main()
	{
	}
}
