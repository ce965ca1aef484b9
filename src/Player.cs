/*
 * Flies a ship forward at a speed that ramps up to maxSpeed, and the player rolls it about z using
 * screen halves by touch or the horizontal axis. While Playing, each frame updates the distance
 * and score texts, raycasts ahead for Death and Money tags, and pulls pipe pieces from the pooling
 * system ahead of the distance travelled. Death sets the static state that other scripts read,
 * then passes the score to gameManager as SendScores or CheckDead, chosen by the loggedIn flag
 * that CheckLogin sets.
 */
using UnityEngine;

public enum State {Dead, Playing, Paused, Menu}

public class Player : MonoBehaviour
{
	/// <summary>
	/// Static, so every script reads one shared value: Start sets Playing and Death sets Dead.
	/// </summary>
	public static State state = State.Paused;
	public GameObject advertiser;
	private Transform lastPosition;

	public float speed;
	public float speedIncrease;
	public float maxSpeed;

	[HideInInspector]
	public Vector3 distanceTravelled;
	[HideInInspector]
	public Vector3 pipePosition;

	public float rotation;

	private float totalScore;
	private float money;

	public AudioClip moneySound;

	public GameObject player;
	public GameObject playerBooster;
	public GameObject gameManager;

	public GameObject deathFX;
	public AudioClip deathSound;

	[HideInInspector]
	public int numberOfPlayers;

	public bool loggedIn;

	private Vector3 startPoint;
	private Vector3 endPoint;

	public GameObject[] pipe;

	public GUISkin galacticSkin;

	private int slowAmount;

	private GameObject pipeSpawner;

	public PoolingSystem poolingSystem;

	public UnityEngine.UI.Text distanceGUI;
	public UnityEngine.UI.Text pointGUI;
	public GameObject webButtonsLoggedIn;
	public GameObject webButtonsLoggedOut;

	public void Start()
	{
		state = State.Playing;
		player.renderer.active = true;
		playerBooster.active = true;
		pipePosition.z = 200;
		numberOfPlayers++;
		
		poolingSystem = PoolingSystem.Instance;
		// Rotation decay per frame, larger outside the web player, so turns stop sooner there.
		if(Application.isWebPlayer)
			slowAmount = 4000;
		else
			slowAmount = 12000;
			
		GameObject dataKeeper = GameObject.FindGameObjectWithTag("DataKeeper");
		dataKeeper.SendMessage("SendInfo");
	}

	public void Update()
	{
		if(state == State.Playing)
		{
			distanceGUI.text = (distanceTravelled.z/10).ToString("F2") + "m";
			pointGUI.text = totalScore.ToString("F0") + "pts";
		
			RaycastHit hit;
			if (Physics.Raycast(player.transform.position,Vector3.forward, out hit, 1.75f)) 
			{
				if (hit.transform.tag == "Death")
					Death();
				if(hit.transform.tag == "Money")
					PickUp(hit.transform);
			}
			
			// The next block reads the same first touch and overrides this one, and the keyboard
			// axis overrides both; a touch exactly at mid-screen leaves rotation as it was.
			if(Input.touchCount > 1)
			{
				var touch = Input.GetTouch(0);
				if(touch.position.x < Screen.width / 2)
					rotation = -240;
				else if(touch.position.x > Screen.width / 2)
					rotation = 240;
			}
		
			if(Input.touchCount > 0)
			{
				var touch2 = Input.GetTouch(0);
				if(touch2.position.x < Screen.width / 2)
					rotation = -240;
				else if(touch2.position.x > Screen.width / 2)
					rotation = 240;
			}
			
			if (Input.GetAxisRaw("Horizontal") < 0) 
				rotation = -240;
			
			else if (Input.GetAxisRaw("Horizontal") > 0) 
				rotation = 240;
			
			var angles = gameObject.transform.eulerAngles;
			angles.z = gameObject.transform.eulerAngles.z + rotation * Time.deltaTime;
			gameObject.transform.eulerAngles = angles;

			
			// The roll above has already used the full value, so a held input keeps the full rate.
			// Decay is scaled by fixedDeltaTime, not the frame time, so it is the same each frame.
			// Within ±15 it snaps to zero: with fixedDeltaTime 0.02 and slowAmount 4000, -240 goes
			// to -160, -80, 0.
			if(rotation <= -15 || rotation >= 15)
			{
				if(rotation <= 15)
				{
			   		rotation += slowAmount * Time.fixedDeltaTime;
				}
				else if(rotation >= 15)
				{
					rotation -= slowAmount * Time.fixedDeltaTime;
				}
			}
			else
			{
				rotation = 0;
			}
			
			speed += Time.deltaTime * speedIncrease;
			speed = Mathf.Clamp(speed, 0, maxSpeed);
			rotation = Mathf.Clamp(rotation, -240, 240);
			var velocity = rigidbody.velocity;
			velocity.z = speed;
			rigidbody.velocity = velocity;
			
			// startPoint is never assigned, so this is the distance from the world origin to the
			// position stored last frame; endPoint is updated after.
			distanceTravelled.z = Vector3.Distance(startPoint,endPoint);
			endPoint = transform.position;
			
			// Distance units / 10 give the metres shown, plus 50 per pickup.
			totalScore = (distanceTravelled.z/10) + money;
		}
		else if(state == State.Dead)
		{
			if(rigidbody.velocity.z > 0)
			{
				var velocity = rigidbody.velocity;
				velocity.z = rigidbody.velocity.z - 3;
				rigidbody.velocity = velocity;
			}
			else
			{
				var velocity = rigidbody.velocity;
				velocity.z = 0;
				rigidbody.velocity = velocity;
			}
			
			// These branches depend only on loggedIn: logged-out buttons when it is false,
			// logged-in buttons when it is true, on any platform.
			if(!loggedIn && Application.isWebPlayer)
			{
				webButtonsLoggedOut.SetActive(true);
			}
			else if(loggedIn && Application.isWebPlayer)
			{
				webButtonsLoggedIn.SetActive(true);
			}
			else if(!loggedIn && !Application.isWebPlayer)
			{
				webButtonsLoggedOut.SetActive(true);
			}
			else if(loggedIn && !Application.isWebPlayer)
			{
				webButtonsLoggedIn.SetActive(true);
			}
			
			if(Input.GetKeyDown(KeyCode.Space))
				Application.LoadLevel("GAME");
		}
		
		// Runs in every state. From pipePosition.z 200, the first frame passes (distance > -200),
		// spawns at z 250 and moves the mark to 600; the next piece, at 650, comes once distance
		// passes 200, so pieces stay 400 apart and ahead.
		if(distanceTravelled.z > pipePosition.z - 400)
		{
			GameObject pooledObject = pipe[Random.Range(0, pipe.Length)];
			var pipePos = new Vector3(pipePosition.x, pipePosition.y, pipePosition.z + 50);
			
			pipeSpawner = poolingSystem.InstantiateAPS(pooledObject.name, pipePos, Quaternion.identity, pooledObject);
			pipePosition.z = pipePosition.z + 400;
			pipeSpawner.SetActiveRecursively (true);
		}
	}

	public void OnTriggerEnter(Collider hit)
	{	
		// Only Death is gated on Playing, so money can still be picked up after death.
		if (hit.tag == "Death" && state == State.Playing)
			Death();
			
		if(hit.tag == "Money")
			PickUp(hit.transform);
	}

	public void PickUp(Transform hit)
	{
		money += 50;
		AudioSource.PlayClipAtPoint(moneySound, transform.position);
		hit.gameObject.DestroyAPS();
	}

	/// <summary>
	/// Both callers run this only while Playing, so it fires once per run.
	/// </summary>
	public void Death()
	{
		numberOfPlayers--;

		state = State.Dead;
		
		Instantiate(deathFX, player.transform.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint(deathSound, transform.position);
		
		player.renderer.active = false;
		playerBooster.active = false;
		
		if(advertiser)
		{
			advertiser.SendMessage("AddCount");
		}
		
		if(loggedIn == true)
		{
			gameManager.SendMessage("SendScores", totalScore);
		}
		else
		{
			gameManager.SendMessage("CheckDead", totalScore);
		}
	}

	public void CheckLogin(bool loggedIn)
	{
		this.loggedIn = loggedIn;
	}

	public void Retry()
	{
		Application.LoadLevel("GAME");
	}

	public void Menu()
	{
		Application.LoadLevel("MENU");
		GameObject enabler = GameObject.FindGameObjectWithTag("Enabler");
		enabler.SendMessage("ActivateObjects");
	}
}
