/*
 * Each frame, measures the distance between two transforms. The first time it drops below
 * StopDist, it runs a timed sequence: switch from the main camera to AllyCamera, enable the
 * particles, then report a level win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllyDist : MonoBehaviour {

	public Transform Spider; 
	public Transform Ally_Spider; 
	public float Dist;
	public bool istopDist;
	public float StopDist;  
	public GameObject _MainCam; 
	public GameObject AllyCamera; 
	public GameObject AllyParticales; 

	void Start () {
		_MainCam=GameObject.FindWithTag ("MainCamera");
	}

	void Update () {
		Dist = Vector3.Distance (Spider.position, Ally_Spider.position);
		// istopDist latches, so the sequence starts only once.
		if (Dist<StopDist && !istopDist) {
			istopDist = true;
			StartCoroutine ("Wait_End");
		}
	}

	IEnumerator Wait_End()
	{
		yield return new WaitForSeconds (1.5f);
		_MainCam.SetActive (false);
		AllyCamera.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		AllyParticales.SetActive (true);
		yield return new WaitForSeconds (3.5f);
		AnimalGameController.ins.LevelUp (true); 
	}

}
