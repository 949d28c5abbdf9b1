/*
 * Makes the object bob up and down while bouncing is on, and holds it at height 0.1 when it is
 * off; bounce and stopBounce switch the flag that Update reads each frame.
 */
using UnityEngine;

public class Bouncy : MonoBehaviour {

	private bool bouncing;
	private float bounceStart;

	// Use this for initialization
	void Start () {
		bouncing = false;
	}
	
	/// <summary>
	/// Calls made while already bouncing are ignored, so the cycle phase stored in bounceStart does
	/// not restart.
	/// </summary>
	public void bounce(){
		if (bouncing==false){
			bouncing = true;
			bounceStart = Time.realtimeSinceStartup;
		}
	}

	public void stopBounce(){
		bouncing = false;
	}
	// Update is called once per frame
	void Update () {
		if (bouncing == false) {
			gameObject.transform.position = new Vector3 (gameObject.transform.position.x, 0.1f, gameObject.transform.position.z);
		}
		else {
			// Elapsed time modulo 1 splits each second into halves: 1.3 s gives 0.3, so it rises
			// at 0.2 units per second, while 1.7 gives 0.7, so it sinks.
			if((Time.realtimeSinceStartup - bounceStart)%1 < .5f) {
				gameObject.transform.position = new Vector3 (gameObject.transform.position.x,gameObject.transform.position.y+.2f*Time.deltaTime, gameObject.transform.position.z);
			}
			else{
				gameObject.transform.position = new Vector3 (gameObject.transform.position.x,gameObject.transform.position.y-.2f*Time.deltaTime, gameObject.transform.position.z);
			}
		}
	}
}
