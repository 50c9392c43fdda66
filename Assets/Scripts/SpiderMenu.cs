/*
 * Drives the menu's upgrade shop and audio sliders. On first launch, it seeds three prices at 50
 * and three bar levels at 0.1 in PlayerPrefs under the keys held in its string fields. It then
 * loads prices, bars and TotalScore into the UI. Each purchase checks score against price and a
 * bar below full, raises the bar by 0.2, deducts the price, doubles it and saves everything.
 * Volumes follow their sliders every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 
using ConsoliDLL;
using UnityEngine.Advertisements;

public class SpiderMenu : MonoBehaviour {

	public float AttackPoints; 
	public float DefencePoints; 
	public float HealthPoints; 
	public string _atkBar;
	public string _DefBar;
	public string _HelBar;
	public Image _AttackBar; 
	public Image _DefenceBar; 
	public Image _HealthBar;
	public int Priceattack;
	public int PriceDefence;
	public int PriceHealth;
	public Text _Priceattack; public Text _PriceDefence; public Text _PriceHealth;
	public int TotalScore;
	public Text _TotalScore; 
	public string atkPoints;
	public string defPoints;
	public string helthPoints;
	public string _StartGame;
	public int StartGame;

	public Slider MusicSlider;
	public Slider VlumeSlider;
	public AudioSource MusicSource; 
	public AudioSource VolumeSurce;

	// Use this for initialization
	void Start () {
		ConsoliAds.Instance.initialize (true);
		// Seeding must run before loading; otherwise a first launch would read zero prices and
		// empty bars.
		SetPriceValuesOnGameOnceStart ();
		PriceGetInStart ();
		Time.timeScale = 1;
	}

	void PriceGetInStart()
	{
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		Priceattack = PlayerPrefs.GetInt (atkPoints);
		PriceDefence = PlayerPrefs.GetInt (defPoints);
		PriceHealth = PlayerPrefs.GetInt (helthPoints);
		AttackPoints = PlayerPrefs.GetFloat (_atkBar);
		DefencePoints = PlayerPrefs.GetFloat (_DefBar);
		HealthPoints = PlayerPrefs.GetFloat (_HelBar);
		_Priceattack.text = "$ " + Priceattack.ToString ();
		_PriceDefence.text = "$ " + PriceDefence.ToString ();
		_PriceHealth.text = "$ " + PriceHealth.ToString ();
		_TotalScore.text = TotalScore.ToString ();
		_AttackBar.fillAmount = AttackPoints;
		_DefenceBar.fillAmount = DefencePoints;
		_HealthBar.fillAmount= HealthPoints;
	}

	void SetPriceValuesOnGameOnceStart()
	{
		StartGame = PlayerPrefs.GetInt (_StartGame);
		// The flag key reads 0 until it is first written here, so seeding happens once unless
		// PlayerPrefs are cleared.
		if (StartGame==0) {
			PlayerPrefs.SetInt(atkPoints,50);
			PlayerPrefs.SetInt(defPoints,50);
			PlayerPrefs.SetInt(helthPoints,50);
			PlayerPrefs.SetInt(_StartGame,1);
			PlayerPrefs.SetFloat(_atkBar,0.1f);
			PlayerPrefs.SetFloat(_DefBar,0.1f);
			PlayerPrefs.SetFloat(_HelBar,0.1f);
			StartGame = PlayerPrefs.GetInt (_StartGame);
		}
	}

	// Update is called once per frame
	void Update () {
		MusicSource.volume = MusicSlider.value;
		VolumeSurce.volume = VlumeSlider.value;
	}

	/// <summary>
	/// Saves the in-memory TotalScore after a purchase and refreshes its label.
	/// </summary>
	void SetTotalScore()
	{
		_TotalScore.text = TotalScore.ToString ();
		PlayerPrefs.SetInt ("TotalScore",TotalScore);
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
	}
	public void Play(string scenename)
	{
		SceneManager.LoadScene (scenename);
	}
	public void Exit()
	{
		Application.Quit ();
	}
	public void LinkButton(string link)
	{
		Application.OpenURL (link);
	}


	public void ButtonPriceAttack()
	{
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		// Prices double per buy: 50, 100, 200, 400, 800. The bar goes 0.1, 0.3, 0.5, 0.7, 0.9,
		// then 1.1, which the image shows as full, so a sixth buy is refused. For example, a score
		// of 120 at price 50 leaves 70.
		if (TotalScore >= Priceattack && _AttackBar.fillAmount<1) {
			_AttackBar.fillAmount += 0.2f; 
			// The saved level comes from the AttackPoints field, not the image fill, which Unity
			// clamps to 1.
			PlayerPrefs.SetFloat (_atkBar,AttackPoints+0.2f);
			AttackPoints = PlayerPrefs.GetFloat (_atkBar);
			TotalScore = TotalScore-Priceattack;
			Priceattack = Priceattack * 2;
			PlayerPrefs.SetInt (atkPoints, Priceattack);
			_Priceattack.text = "$ " + Priceattack.ToString ();
			SetTotalScore ();
		}
	}
	public void ButtonPriceDefence ()
	{
		// Same flow as attack: deduct the price, double it, then save the bar, price and score.
		if (TotalScore >= PriceDefence && _DefenceBar.fillAmount<1) {
			_DefenceBar.fillAmount += 0.2f; 
			PlayerPrefs.SetFloat (_DefBar,DefencePoints+0.2f);
			DefencePoints = PlayerPrefs.GetFloat (_DefBar);
			TotalScore = TotalScore-PriceDefence;
			PriceDefence = PriceDefence * 2;
			PlayerPrefs.SetInt (defPoints, PriceDefence);
			_PriceDefence.text = "$ " + PriceDefence.ToString ();
			SetTotalScore ();
		}
	}
	public void ButtonPriceHealth ()
	{
		// Same flow for health, using the HealthPoints field as the saved bar level.
		if (TotalScore >= PriceHealth && _HealthBar.fillAmount<1) {
			_HealthBar.fillAmount += 0.2f; 
			PlayerPrefs.SetFloat (_HelBar,HealthPoints+0.2f);
			HealthPoints = PlayerPrefs.GetFloat (_HelBar);
			TotalScore = TotalScore-PriceHealth;
			PriceHealth = PriceHealth * 2;
			PlayerPrefs.SetInt (helthPoints, PriceHealth);
			_PriceHealth.text = "$ " + PriceHealth.ToString ();
			SetTotalScore ();
		}
	}
}
