using UnityEngine;

public class lookAt : MonoBehaviour {

	public Transform TargetActive;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// A null target leaves the rotation as it is, and SetTarget can clear it.
		if (TargetActive != null) {
			transform.LookAt (TargetActive);
		}
	}

	public void SetTarget(Transform Target)
	{
		TargetActive = Target;
	}
}
