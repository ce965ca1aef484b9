using System;
using UnityEngine;

[Serializable]
public class AudioManager : MonoBehaviour
{
	public DataKeeper dataKeeper;

	public AudioSource audioPlayer;

	public void Start()
	{
		bool bool_Renamed;
		bool_Renamed = true;
		bool music;
		// Needs an object tagged DataKeeper; its music flag switches this audio source on or off.
		music = ((DataKeeper)GameObject.FindGameObjectWithTag("DataKeeper").GetComponent(typeof(DataKeeper))).music;
		if (music == bool_Renamed)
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
