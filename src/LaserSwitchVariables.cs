/*
 * A plain serializable bundle of laser timer settings and flags, with no behaviour of its own.
 */
using System;

/*
Laser Switch Variables
*/

[Serializable]
public class laserSwitchVariables
{
	public bool timerEnabled;

	public bool reverseTimeMachine;

	public bool reverseTime;

	public float laserTimer;

	public float laserStart;

	public float laserStop;

	public float laserTotalTime;
}
