/*
 * One race's settings; entry and payout are text but must hold integers, because they are parsed
 * as credits.
 */
using UnityEngine;

[System.Serializable]
public class PullMenuItem
{
	public string name;
	public string raceEntry;
	public string racePayout;
	public float raceTimeTarget;
	public string spriteName;
	public float totalOpponentHp;
	public ScoreCentralScoreboard scoreboard;
}
