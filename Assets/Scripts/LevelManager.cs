/*
 * Ends the level when LevelTargets reaches TotalTargets, triggering the game controller's win path
 * and adding LevelTargets*50 to the stored TotalScore. It also fires StartFunc after
 * TimeDelayEvent seconds. Each frame, it shows three stored counters whose keys are the character
 * names of G1 to G3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class LevelManager : MonoBehaviour {

	public static LevelManager ins; 

	public int LevelTargets; 
	public int TotalTargets; 
	public bool LevelEnd;

	public float TimeDelayEvent;
	public Text text1; 
	public Text text2; 
	public Text text3;
	public GameObject G1; 
	public GameObject G2;
	public GameObject G3;
	public string s1;
	public string s2;
	public string s3;
	public int t1;
	public int t2;
	public int t3;
	public bool t1bool; 
	public bool t2bool;
	public bool t3bool;

	public UnityEvent StartFunc;

	// Use this for initialization
	void Start () {
		if (ins == null) {
			ins = this;
		}

		StartCoroutine ("Wait_UnityEvent"); 
		// Keys are read from the G objects only when the matching flag is set; otherwise s1 to s3
		// keep their assigned values.
		if (t1bool) {
			s1 = G1.GetComponent<StatusC> ().characterName;
		}
		if (t2bool) {
			s2 = G2.GetComponent<StatusC> ().characterName;
		}
		if (t3bool) {
			s3 = G3.GetComponent<StatusC> ().characterName; 
		}


	}

	IEnumerator Wait_UnityEvent()
	{
		yield return new WaitForSeconds (TimeDelayEvent);
		StartFunc.Invoke ();
	}
	// Update is called once per frame
	void Update () {

		TargetUpdates ();

		text1.text = PlayerPrefs.GetInt (s1).ToString();
		text2.text = PlayerPrefs.GetInt (s2).ToString();
		text3.text = PlayerPrefs.GetInt (s3).ToString();

	}
	public void TargetUpdates()
	{
		// LevelEnd latches so the win and score are applied once; for example, 5 targets add 250.
		if (LevelTargets >= TotalTargets && !LevelEnd) {
			AnimalGameController.ins.LevelUp (true);
			LevelEnd = true;
			SetTotalScore ();
		}
	}

	void SetTotalScore()
	{
		int TotalScore = PlayerPrefs.GetInt ("TotalScore");
		PlayerPrefs.SetInt ("TotalScore", TotalScore+(LevelTargets*50));
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
	}
}
