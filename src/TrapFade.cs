/*
 * While Playing, shows the red material once the Player-tagged object is past this object or
 * within 10 units before it, otherwise shows the fade material.
 */
using UnityEngine;

public class TrapFade : MonoBehaviour
{
	private GameObject player;

	public Material fadeTexture;
	public Material red;

	public void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public void Update()
	{
		if(Player.state == State.Playing)
		{
			if(transform.position.z - 10 < player.transform.position.z)
			{
				renderer.material = red;
			}
			else
			{
				renderer.material = fadeTexture;
			}
		}
	}
}
