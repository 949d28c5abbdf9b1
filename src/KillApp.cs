using UnityEngine;

public class KillApp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		    // Checks for key release, so the action runs once per press.
		    if (Input.GetKeyUp (KeyCode.Escape)) {

			Application.Quit();

		}
	}
}
