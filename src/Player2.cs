/*
 * Rolls a ship with the arrow keys in FixedUpdate and, in Update, raycasts ahead for Death, ramps
 * speed to a fixed cap of 150 and tracks distance, all under its own static state. Start
 * increments numberOfPlayers on the Player component of the Player-tagged object, so that object
 * must exist. Death only changes state and plays the effect and sound.
 */
using UnityEngine;

public enum State2 {Dead, Playing, Paused, Menu}

public class Player2 : MonoBehaviour
{
	public static State2 state = State2.Paused;

	public float speed;
	public float speedIncrease;

	[HideInInspector]
	public Vector3 distanceTravelled;
	private float pipePosition;

	public float rotation;
	public float rotationDamp;

	public GameObject player;
	public GameObject playerBooster;
	public GameObject gameManager;

	public GameObject deathFX;
	public AudioClip deathSound;

	private int numberOfPlayers;

	private Vector3 startPoint;
	private Vector3 endPoint;


	public GameObject[] pipe;

	public void Start()
	{
		state = State2.Playing;
		player.renderer.active = true;
		playerBooster.active = true;
		pipePosition = 200;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().numberOfPlayers++;
	}

	public void FixedUpdate()
	{
		if(state == State2.Playing)
		{
			if (Input.GetKey(KeyCode.LeftArrow))
				rotation = -300;
			
			if (Input.GetKey(KeyCode.RightArrow))
				rotation = 300;
			
			// Unlike Player, decay comes before the roll, so the roll uses the reduced value. In
			// FixedUpdate deltaTime is the fixed step: at 0.02 a released 300 turn loses 50 per
			// step and reaches zero in six.
			if(rotation <= -15 || rotation >= 15)
			{
				if(rotation < 0)
				{
			   		rotation += 2500 * Time.deltaTime;
				}
				else if(rotation > 0)
				{
					rotation -= 2500 * Time.deltaTime;
				}
			}
			else
			{
				rotation = 0;
			}
			
			var angles = gameObject.transform.eulerAngles;
			angles.z = gameObject.transform.eulerAngles.z + rotation * Time.deltaTime;
			gameObject.transform.eulerAngles = angles;
		}
	}

	public void Update()
	{
		if(state == State2.Playing)
		{
		
			RaycastHit hit;
			if (Physics.Raycast(player.transform.position,Vector3.forward, out hit, 1.75f))
			{
				if (hit.transform.tag == "Death")
					Death();
			}

			speed += Time.deltaTime * speedIncrease;
			speed = Mathf.Clamp(speed, 0, 150);
			rotation = Mathf.Clamp(rotation, -300, 300);
			var velocity = rigidbody.velocity;
			velocity.z = speed;
			rigidbody.velocity = velocity;
			
			distanceTravelled.z = Vector3.Distance(startPoint,endPoint);
			endPoint = transform.position;
			
		}
		else if(state == State2.Dead)
		{
			// After death, forward velocity drops by 3 each frame until it is no longer positive,
			// then stays at zero.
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
		}
	}

	public void OnGUI()
	{
		
	}

	public void OnTriggerEnter(Collider hit)
	{	
		if (hit.tag == "Death" && state == State2.Playing)
			Death();
	}

	public void Death()
	{
		state = State2.Dead;
		
		Instantiate(deathFX, player.transform.position, Quaternion.identity);
		AudioSource.PlayClipAtPoint(deathSound, transform.position);
		
		player.renderer.active = false;
		playerBooster.active = false;
	}
}
