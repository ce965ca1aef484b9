using UnityEngine;

[System.Serializable]
public class Lasers : MonoBehaviour
{
	public GameObject laser;
	public laserSwitchVariables lasersSwitch;
	
	public virtual void FixedUpdate ()
	{
		//Pingpong laser
		float pingPongLaserScale = Mathf.PingPong (Time.time * 8.2f, 0.25f);

		//set the scale of the laser
		Vector3 laserScale = laser.transform.localScale;
		// Only y pulses, between 0 and 0.25, with one full rise and fall taking about 0.061
		// seconds (0.5 / 8.2).
		laserScale.y = pingPongLaserScale;
		laser.transform.localScale = laserScale;

		//Check for timeMachine
		if (lasersSwitch.reverseTimeMachine) {
						//if laser timer is greater than or equal to laserTotalTime back track
			if (lasersSwitch.laserTimer >= lasersSwitch.laserTotalTime) {
								// In reverse mode the timer bounces between 0.6 and laserTotalTime
								// instead of wrapping back to 0.
								lasersSwitch.reverseTime = true;
						} else if (lasersSwitch.laserTimer <= 0.6f) {
								lasersSwitch.reverseTime = false;
						}
						//if reverseTime then start the time over
						if (lasersSwitch.reverseTime) {
								//update timer
								lasersSwitch.laserTimer = lasersSwitch.laserTimer - Time.deltaTime;
						} else {
								//update timer
								lasersSwitch.laserTimer = lasersSwitch.laserTimer + Time.deltaTime;
						}
				} else {
				//update timer
				lasersSwitch.laserTimer = lasersSwitch.laserTimer + Time.deltaTime;
		}

		//start laser timer
				if (lasersSwitch.timerEnabled) {
						//if laser timer is greater than or equal to laserTotalTime start the loop over
						if (lasersSwitch.laserTimer >= lasersSwitch.laserTotalTime && !lasersSwitch.reverseTimeMachine) {
								// This wrap only happens in forward mode. In reverse mode the
								// bounce above keeps the timer in range.
								lasersSwitch.laserTimer = 0;
						}
			//if reverseTimeMachine is true then run laser loop backwards
			if (lasersSwitch.reverseTimeMachine) {
				// In reverse mode the start-stop window turns the beam off, the inverse of forward
				// mode.
				if (lasersSwitch.laserTimer >= lasersSwitch.laserStart && lasersSwitch.laserTimer <= lasersSwitch.laserStop) {
				//turn off the laser
					collider.enabled = false;
					// The collider and renderer switched here belong to this object, not to the
					// laser field that gets scaled.
					renderer.enabled = false;
				} else {
				//turn on the laser
					collider.enabled = true;
					renderer.enabled = true;
				}
			} else {
				//if laser timer is greater than or equal to laserStart and less than or equal to laserStop sequence the laser on and off
				if (lasersSwitch.laserTimer >= lasersSwitch.laserStart && lasersSwitch.laserTimer <= lasersSwitch.laserStop) {
					//turn on the laser
					collider.enabled = true;
					renderer.enabled = true;
				} else {
					//turn off the laser
					collider.enabled = false;
					renderer.enabled = false;
				}
			}
		}
	}
}
