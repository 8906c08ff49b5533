/*
 * Runs an on-screen thumbstick. Pointer down and drag turn the touch into a vector of length at
 * most 1 relative to the background image, move the knob child and loop a sound, and pointer up
 * clears all three. Horizantle and Verticle return that vector and fall back to the keyboard axes
 * when a component is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler 
{
	private Image bgimg;
	private Image jsimg;
	private Vector3 InputVector;
	public AudioSource Clip;
	
	void Start()
	{
		bgimg = GetComponent<Image>();
		// The knob must be the first child of the background.
		jsimg = transform.GetChild(0).GetComponent<Image>();
	}

	public virtual void OnPointerDown(PointerEventData ped)
	{
		OnDrag(ped);

	}
	public virtual void OnPointerUp(PointerEventData ped)
	{
		Clip.Stop();
		InputVector =Vector3.zero;
		jsimg.rectTransform.anchoredPosition = Vector3.zero;
	
	}

	public virtual void OnDrag(PointerEventData ped)
	{
		if(!Clip.isPlaying)
		{
			Clip.Play();
		}
		Vector2 pos;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgimg.rectTransform, ped.position, ped.pressEventCamera, out pos))
		{
			// Dividing by the pad size gives fractions measured from the pivot: 50 units right on
			// a 200-wide pad gives 0.25.
			pos.x = pos.x / bgimg.rectTransform.sizeDelta.x;
			pos.y = pos.y / bgimg.rectTransform.sizeDelta.y;
			
			InputVector = new Vector3(pos.x, 0, pos.y);
			InputVector = InputVector.magnitude > 1f ? InputVector.normalized : InputVector;
			
			// The knob travels at most a third of the pad size, so an input of 1 on a 200-wide pad
			// puts it about 66.7 units out.
			jsimg.rectTransform.anchoredPosition = new Vector3(InputVector.x *(bgimg.rectTransform.sizeDelta.x /3), InputVector.z * (bgimg.rectTransform.sizeDelta.y /3));
		}
	}
	
	public float Horizantle()
	{
		// This is exactly zero only after release or on a perfectly centred touch.
		if(InputVector.x !=0)
		{
			return InputVector.x;
		}
		else
		{
			return Input.GetAxis("Horizontal");
		}
	}
	public float Verticle()
	{
		if(InputVector.z !=0)
		{
			return InputVector.z;
		}
		else
		{
			return Input.GetAxis("Vertical");
		}
	}
	
}
