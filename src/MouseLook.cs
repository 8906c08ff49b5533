/*
 * Turns the object each frame from the Joystick's Horizantle and Verticle values, in one of three
 * modes chosen by axes. MouseXAndY builds up clamped yaw and pitch, MouseX rotates freely about Y,
 * and MouseY builds up a clamped pitch while keeping the current yaw.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour 
{
	
	public Joystick vj;
	
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -180F;
	public float maximumX = 180F;
	
	public float minimumY = -30F;
	public float maximumY = 30F;
	
	float rotationY = 0F;
	float rotationX = 0F;

	private float horizontal;
	private float vertical;
	
	void Update ()
	{
	
		horizontal = vj.Horizantle();
		vertical = vj.Verticle();
		
		if (axes == RotationAxes.MouseXAndY)
		{
			// Both inputs are negated, so pushing fully right at sensitivity 15 takes 15 degrees
			// of yaw off each frame, and yaw stays within -180..180.
			rotationX +=horizontal *-sensitivityX;
			rotationY += vertical * - sensitivityY;
			
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
			
			transform.localEulerAngles = new Vector3(rotationY, rotationX, 0);
		}
		else if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0, horizontal * sensitivityX, 0);
		}
		else
		{
			// In this mode pitch is not negated, so the same push turns the opposite way from
			// MouseXAndY.
			rotationY += vertical * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		
		// Freezing the body's rotation stops physics from turning it against the angles set here.
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}
