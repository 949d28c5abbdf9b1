/*
 * Flies a rigidbody camera with the keyboard and turns it with the mouse while the right button is
 * held. Each frame, one movement key sets the velocity along the camera's own axes, and with no
 * key held the body stops. Mouse look then sets the rotation according to axes, with the pitch
 * kept in rotationY and clamped.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class CameraAero : MonoBehaviour {
	 
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
 
	public float minimumX = -360F;
	public float maximumX = 360F;
 
	public float minimumY = -60F;
	public float maximumY = 60F;
 
	/// <summary>
	/// Pitch is accumulated here rather than read back from the transform, so it can be clamped
	/// between minimumY and maximumY.
	/// </summary>
	float rotationY = 0F;
	public float speed = 10.0f;

	void Update (){
		// Keys are checked as an else-if chain, so only the first held key in the order W, S, A,
		// D, Space, X counts; holding W and D together moves forward only.
		if(Input.GetKey(KeyCode.W)){
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * speed);
		}
		else if(Input.GetKey(KeyCode.S)){
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.back * speed);
		}
		else if(Input.GetKey(KeyCode.A)){
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.left * speed);
		}
		else if(Input.GetKey(KeyCode.D)){
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.right * speed);
		}
		else if(Input.GetKey(KeyCode.Space)){
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.up * speed);
		}
		else if(Input.GetKey(KeyCode.X)){
			GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.down * speed);
		}
		else{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}

		if (!Input.GetKey(KeyCode.Mouse1)) {
			Cursor.visible = true;
		}
		else {
			Cursor.visible = false;
			if (axes == RotationAxes.MouseXAndY) {
				float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			 
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			 
				// Negating rotationY makes an upward mouse move raise the view, because a positive
				// x rotation tilts the view down in Unity.
				transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
			}
			else if (axes == RotationAxes.MouseX) {
				transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
			}
			else {
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			 
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
			}
		}
	}
 
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}
