using UnityEngine;
using UnityEngine.UI;

public class PlayerFunctions : MonoBehaviour {

	public Slider sl; 
	// Use this for initialization
	void Start () {
		// The slider shows health over maxHealth, at start and each frame.
		sl.value = ((float)GetComponent<StatusC> ().health/GetComponent<StatusC>().maxHealth); 
	}
	
	// Update is called once per frame
	void Update () {
		sl.value = GetComponent<StatusC> ().health/(float)GetComponent<StatusC>().maxHealth; 
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="EatUp") {
			print ("EatAble"); 
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag=="EatUp") {
			print ("Exit EatAble"); 
		}
	}
}
