/*
 * Holds idleDuration, which the patrol test expects at 2 when far and 0 when near.
 */
using UnityEngine;

public class PatrollingAiWaypointC : MonoBehaviour {

	public float idleDuration;
}
