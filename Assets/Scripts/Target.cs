using UnityEngine;

public class Target : MonoBehaviour {

	public static Target ins; 

	public int value;
	public string Animalname; 
	public GameObject Animalobj; 

	// Use this for initialization
	void Start () {
		if (ins == null) {
			ins = this;
		}
		// Animalobj must carry a StatusC. Its characterName is copied once, at Start.
		Animalname = Animalobj.GetComponent<StatusC> ().characterName;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
