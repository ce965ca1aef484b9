/*
 * Turns the attached audio source on or off at start, following the music flag read from the
 * object tagged DataKeeper.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManager : MonoBehaviour
{
	public DataKeeper dataKeeper;

	public AudioSource audioPlayer;

	public void Start()
	{
		bool music;
		music = GameObject.FindGameObjectWithTag("DataKeeper").GetComponent<DataKeeper>().music;
		if (music)
		{
			audioPlayer.enabled = true;
		}
		else if (!music)
		{
			audioPlayer.enabled = false;
		}
	}

	public void Main()
	{
	}
}
