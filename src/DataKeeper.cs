using System;
using UnityEngine;

//Data Keeper: kept across levels on the object tagged DataKeeper

[Serializable]
public class DataKeeper : MonoBehaviour
{
	public bool music;

	public bool loggedIn;

	public void SendInfo()
	{
		// Hands the login state to the craft, which Player.Start asks for.
		GameObject.FindGameObjectWithTag("Player").SendMessage("CheckLogin", loggedIn);
	}

	public void Main()
	{
	}
}
