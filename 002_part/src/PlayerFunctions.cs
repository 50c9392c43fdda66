using UnityEngine;
using UnityEngine.UI;

public class PlayerFunctions : MonoBehaviour {

	public Slider sl; 
	// Use this for initialization
	void Start () {
		// Start uses health over maxHealth. From the first Update the slider shows health/100, so
		// 50 health reads 0.5.
		sl.value = (GetComponent<StatusC> ().health/GetComponent<StatusC>().maxHealth); 
	}
	
	// Update is called once per frame
	void Update () {
		sl.value = GetComponent<StatusC> ().health/100f; 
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
