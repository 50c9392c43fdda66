/*
 * Enables the patrol AI within 25 units of the Player-tagged object with idleDuration 0, and
 * disables it beyond that with idleDuration 2. At exactly 25, neither branch runs, so the last
 * state holds.
 */
using UnityEngine;

public class PlayerAhead : MonoBehaviour {

	public Transform Player; 
	public float Dist; 
	// Use this for initialization
	void Start () {
		Player =GameObject.FindWithTag ("Player").transform; 
	}
	
	// Update is called once per frame
	void Update () {
		Dist = Vector3.Distance (transform.position,Player.position);
		SetPlayer ();
	}

	public void SetPlayer()
	{
		if (Dist>25) {
			GetComponent<PatrollingAiWaypointC> ().enabled = false; 
			GetComponent<PatrollingAiWaypointC> ().idleDuration = 2;
		}
		if (Dist<25) {
			GetComponent<PatrollingAiWaypointC> ().enabled = true;
			GetComponent<PatrollingAiWaypointC> ().idleDuration = 0;
		}
	}
}
