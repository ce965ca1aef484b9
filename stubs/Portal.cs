// Stand-ins for the web portal's score and ad services: each prints what it gets and keeps it.
using UnityEngine;

public class Leaderboard : MonoBehaviour
{
	public string lastCall;
	public float lastScore;

	public void SendScores(float score) { Keep("SendScores", score); }
	public void CheckDead(float score) { Keep("CheckDead", score); }

	void Keep(string call, float score)
	{
		lastCall = call;
		lastScore = score;
		print("leaderboard " + call + " " + score.ToString("F0"));
	}
}

public class Advertiser : MonoBehaviour
{
	public int count;

	public void AddCount()
	{
		count++;
		print("advertiser count " + count);
	}
}
