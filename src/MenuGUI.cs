/*
 * Tracks menu visibility and login state, and each frame makes the leaderboard button interactable
 * only while logged in. LaunchGame, run as a coroutine, sends Repaired to the object named Screen,
 * plays doneSound, fades the screen out, hides this object and loads the GAME scene.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MenuGUI : MonoBehaviour
{
	public GUISkin galacticSkin;

	public GameObject gameManager;

	public bool showMenu;

	public bool showOptions;

	public bool musicCheck;

	private bool loggedIn;

	public GameObject monitor;

	public AudioClip doneSound;

	public Button musicButton;

	public Button leaderBoardButton;

	public Text musicText;

	private bool playingButton;

	public MenuGUI()
	{
		playingButton = true;
	}

	public void Update()
	{
		if (!loggedIn)
		{
			leaderBoardButton.interactable = false;
		}
		else
		{
			leaderBoardButton.interactable = true;
		}
	}

	public void ShowMenu()
	{
		showMenu = true;
	}

	public void HideAll()
	{
		showMenu = false;
		showOptions = false;
	}

	public void LogIn()
	{
		loggedIn = true;
	}

	public void LogOut()
	{
		loggedIn = false;
	}

	public IEnumerator LaunchGame()
	{
		if (playingButton)
		{
			// Cleared while the launch sequence runs, so repeat calls during its waits do nothing;
			// it is set again just before the scene loads.
			playingButton = false;
			monitor = GameObject.Find("Screen");
			monitor.SendMessage("Repaired");
			AudioSource.PlayClipAtPoint(doneSound, transform.position);
			yield return new WaitForSeconds(1);
			GameObject.FindWithTag("MainCamera").GetComponent<FadeScreen>().fadeOut();
			yield return new WaitForSeconds(1.75f);
			gameObject.SetActive(false);
			playingButton = true;
			Application.LoadLevel("GAME");
		}
	}

	public void Main()
	{
	}
}
