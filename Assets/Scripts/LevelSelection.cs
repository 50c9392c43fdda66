using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public int NextOn;
	public int MyIndex; 
	// Use this for initialization
	void Start () {
		NextOn = PlayerPrefs.GetInt ("Active");
		// Enables only the button whose MyIndex matches the saved "Active" value. Others keep
		// their editor state.
		if (NextOn==MyIndex) {
			GetComponent<Button> ().interactable = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
