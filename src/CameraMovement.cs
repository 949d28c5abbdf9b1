/*
 * Orbits and zooms a camera around a target point according to the MoveCommand string in
 * PlayerPrefs, which Start resets to "null". While the command is "null", an idle timer runs, and
 * after 2 seconds the controller images fade to minAlpha. Any move command zeroes the timer and
 * makes the images opaque again. The class also toggles a side panel, shows an exit panel on
 * Escape, and handles the quit, cancel and link buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMovement : MonoBehaviour {

	public Transform target;
	public float speedMod = 4.0f;
	public float zoomSpeed = 1;
	/// <summary>
	/// Orbit centre, copied from target only once in Start, so later moves of the target are not
	/// followed.
	/// </summary>
	private Vector3 point;
	public float fieldOfView;
	public GameObject controllerBG;
	public GameObject plusrBG;
	public GameObject minusrBG;
	public GameObject pluszBG;
	public GameObject minuszBG;
	public float minAlpha = 0.3f;
	/// <summary>
	/// Seconds since the last move command; it counts only while timeCountFlag is true.
	/// </summary>
	public float timeCounter = 0f;
	public bool timeCountFlag = true;
	public GameObject adManager;
	public GameObject sidePanel;
	public bool sidePanelFlag = false;
	public GameObject exitPanel;
	// Use this for initialization
	void Start () {
		point = target.transform.position;
		transform.LookAt (point);
	
		fieldOfView = transform.gameObject.GetComponent<Camera>().fieldOfView;

		PlayerPrefs.SetString("MoveCommand","null");

	}
	
	// Update is called once per frame
	void Update () {

		if(timeCountFlag==true){
			timeCounter += Time.deltaTime;
		}

		if(PlayerPrefs.GetString("MoveCommand")=="null"){
			timeCountFlag = true;
			// The fade is reapplied every idle frame after 2 s; for example, at 2.1 s idle the
			// images stay at minAlpha until a command zeroes the counter.
			if(timeCounter>=2f){
				transparentControll();
			}
		}

		if(PlayerPrefs.GetString("MoveCommand")=="plusr"){
			timeCountFlag = false;
			timeCounter = 0f;
			brightControll();
			// Turns speedMod degrees per second about world up; minusr uses the down axis to turn
			// the opposite way.
			transform.RotateAround(point,new Vector3(0.0f,1.0f,0.0f),Time.deltaTime*speedMod);
		}

		if(PlayerPrefs.GetString("MoveCommand")=="minusr"){
			timeCountFlag = false;
			timeCounter = 0f;
			brightControll();
			transform.RotateAround(point,new Vector3(0.0f,-1.0f,0.0f),Time.deltaTime*speedMod);
		}

		if(PlayerPrefs.GetString("MoveCommand")=="plusz"){
			timeCountFlag = false;
			timeCounter = 0f;
			brightControll();
			if(fieldOfView>=35){
				// Mathf.Lerp clamps Time.time*zoomSpeed to 1, so after the first second each frame
				// sets the camera to exactly fieldOfView-1. Zooming in halts once the tracked
				// value falls below 35; for example, 35 steps to 34 and then stops.
				transform.GetComponent<Camera>().fieldOfView = Mathf.Lerp(fieldOfView, fieldOfView-1, Time.time*zoomSpeed);
				fieldOfView--;
			}
		}

		if(PlayerPrefs.GetString("MoveCommand")=="minusz"){
			timeCountFlag = false;
			timeCounter = 0f;
			brightControll();
			if(fieldOfView<=80){
				// Widening uses the same stepping, so 80 steps to 81 and then stops.
				transform.GetComponent<Camera>().fieldOfView = Mathf.Lerp(fieldOfView, fieldOfView+1, Time.time*zoomSpeed);
				fieldOfView++;
			}

		}

		if(Input.GetKey(KeyCode.Escape)){
			exitPanel.SetActive(true);
		}

	}

	public void brightControll(){
		controllerBG.GetComponent<RawImage>().color = new Color(1,1,1,1f);
		plusrBG.GetComponent<RawImage>().color = new Color(1,1,1,1);
		minusrBG.GetComponent<RawImage>().color = new Color(1,1,1,1);
		pluszBG.GetComponent<RawImage>().color = new Color(1,1,1,1);
		minuszBG.GetComponent<RawImage>().color = new Color(1,1,1,1);
	}

	public void transparentControll(){
		controllerBG.GetComponent<RawImage>().color = new Color(1,1,1,minAlpha);
		plusrBG.GetComponent<RawImage>().color = new Color(1,1,1,minAlpha);
		minusrBG.GetComponent<RawImage>().color = new Color(1,1,1,minAlpha);
		pluszBG.GetComponent<RawImage>().color = new Color(1,1,1,minAlpha);
		minuszBG.GetComponent<RawImage>().color = new Color(1,1,1,minAlpha);
	}

	public void sidePanelToggle(){
		if(sidePanelFlag==false){
			// sidePanelFlag records which animation played last, so each call alternates between
			// entering and exiting.
			sidePanel.GetComponent<Animation>().Play("sidePanelEnter");
			sidePanelFlag = true;
		}
		else if(sidePanelFlag==true){
            sidePanel.GetComponent<Animation>().Play("sidePanelExit");
			sidePanelFlag = false;
		}

	}

	public void rateThisGame() {
		Application.OpenURL("market://details?id=com.velbenix.chessmaster3dclassic");
	}
	
	public void moreGamesApps() {
		Application.OpenURL("market://details?id=com.velbenix.skullwallpaper");
	}
	
	public void exitFromGame() {
		// Application.Quit has no effect when running inside the editor.
		Application.Quit ();
	}
	
	public void cancelExit() {
		exitPanel.SetActive (false);
	}
}
