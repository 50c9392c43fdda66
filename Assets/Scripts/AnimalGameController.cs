/*
 * Runs a single level. It reads the level index, places the player, enables that level's objects
 * and fills a health bar each frame. Pause, win and fail all freeze input through UpdateControll.
 * Win and fail then wait and show a result canvas. A win also adds levelIndex*50 to the stored
 * TotalScore and marks the level completed, which later loads the next level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using ConsoliDLL;
using UnityEngine.Advertisements;

public class AnimalGameController : MonoBehaviour {

	public Transform[] PlayerPositions;
	public GameObject[] Levels;
	public GameObject [] LevelIns;
	bool completed;
	public Canvas MobileControl;
	public Transform AttackPoint;
	/// <summary>
	/// Static handle used by other scripts; only the first instance to run Start sets it.
	/// </summary>
	public static AnimalGameController ins;
	public GameObject _successCanvas;
	public GameObject _failCanvas;
	public GameObject _pauseCanvas;
	public GameObject _player;
	public int levelIndex;
	public bool isWebAttack;
	public int TotalScore;
	public Text _SuccessScore;
	public Text _FailScore;
	public Image Health;
	public GameObject MapC; 

	public float hmax;

	public int [] playerhealth;
	public float [] playerhealthf;

	// Use this for initialization

	void Awake()

	{
		// The argument must parse as an integer, and it indexes PlayerPositions, LevelIns, Levels,
		// playerhealth and playerhealthf, so it must be in range for all of them.
		levelIndex = int.Parse (MadLevelManager.MadLevel.arguments)  ;
	}

	void Start () {
		if (ins == null) {
			ins = this;
		}
		_player.transform.position = PlayerPositions [levelIndex].position;
		_player.transform.rotation = PlayerPositions [levelIndex].rotation;
		// Time.timeScale survives scene loads, so a scene reached while paused would otherwise
		// stay frozen.
		Time.timeScale = 1;
		LevelIns [levelIndex].SetActive (true);
		Levels [levelIndex].SetActive (true);
		GetTotalScore ();
		ConsoliAds.Instance.ShowInterstitial (1);
        ConsoliAds.Instance.ShowBanner(4);
		StartCoroutine (FBAddCall ());
	}

	IEnumerator FBAddCall()
	{

		yield return new WaitForSeconds (100);
		ConsoliAds.Instance.ShowInterstitial (0);
	}
	public void OK()
	{
		_player.GetComponent<StatusC> ().health = playerhealth [levelIndex];
		_player.GetComponent<StatusC> ().maxHealth = playerhealth [levelIndex];
	}

	void Update()
	{
		if (_player != null) {
			// Fill is health over this level's playerhealthf; for example, health 60 with
			// playerhealthf 120 gives a fill of 0.5.
			Health.fillAmount = (_player.GetComponent<StatusC> ().health ) / playerhealthf [levelIndex];
		}
	}


	/// <summary>
	/// Passing true hands control back. Passing false hides the mobile controls and the map, blocks
	/// movement input and disables the motor.
	/// </summary>
	public void UpdateControll(bool yes)
	{
		MobileControl.enabled = yes;
		if (_player) {
			_player.GetComponent<PlayerInputControllerC> ().unableToMove = !yes;
			_player.GetComponent<CharacterMotorC> ().enabled = yes;
		}
		MapC.SetActive (yes);
	}
		
	public void LevelUp(bool Yes)
	{
		if (Yes) {
			UpdateControll (false);
			StartCoroutine ("Wait_LevelUp");
		}
	}
	IEnumerator Wait_LevelUp()
	{
        ConsoliAds.Instance.HideBanner();
        yield return new WaitForSeconds (2.5f);
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		// The reward is levelIndex*50, so index 0 earns nothing and index 3 earns 150.
		PlayerPrefs.SetInt ("TotalScore", TotalScore+(levelIndex*50));
		GetTotalScore ();
		_successCanvas.SetActive (true);
		MarkLevelCompleted();
	}

	IEnumerator Wait_OnLevelFail()
	{
		yield return new WaitForSeconds (2.5f);
		_failCanvas.SetActive (true);
	}

	public void LevelFail(bool Yes)
	{
        ConsoliAds.Instance.HideBanner();
        if (Yes) {
			UpdateControll (false);
			StartCoroutine ("Wait_OnLevelFail");
		}
	}

	public void GetTotalScore()
	{
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		_SuccessScore.text = TotalScore.ToString ();
		_FailScore.text = TotalScore.ToString ();
	}
	public void Pause()
	{
        ConsoliAds.Instance.HideBanner();
        UpdateControll (false);
		_pauseCanvas.SetActive (true);
		// Time stops one second after the pause canvas appears. Resume stops this coroutine by
		// name, so resuming within that second does not freeze the game afterwards.
		StartCoroutine ("PausedIE");
	}
	IEnumerator PausedIE()
	{
		yield return new WaitForSeconds (1f);
		Time.timeScale = 0;
	}

	public void Resume()
	{
		UpdateControll (true);
		_pauseCanvas.SetActive (false);
		StopCoroutine ("PausedIE");
		Time.timeScale = 1;
	}

	public void Destrbj()
	{
		Destroy (GameObject.Find ("Music Source"));
	}

	public void LoadSceneNew(string namescene)
	{
        ConsoliAds.Instance.HideBanner();
        ConsoliAds.Instance.ShowInterstitial(2);
		SceneManager.LoadScene (namescene);
	}

	public void LinkButton(string link)
	{
		Application.OpenURL (link);
	}


	public void MarkLevelCompleted() {
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		completed = true;
		StartCoroutine (WaitForAnimation ());
	}

	/// <summary>
	/// The next level loads 2.2 seconds after completion. The extension path is tried before the
	/// next level in the same group, and if neither applies, nothing loads.
	/// </summary>
	IEnumerator WaitForAnimation() {
		yield return new WaitForSeconds(2.2f);

		if (completed) {
			// continue to the next level
			if (MadLevelManager.MadLevel.hasExtension &&
			    MadLevelManager.MadLevel.CanContinue())
				// if level has extension and we can view the next level, 
				// then continue to the next level
				MadLevelManager.MadLevel.Continue();
			else if (MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level)) // if the current level's group has the next level, then continue to the next level
				MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
		}
	}
}
