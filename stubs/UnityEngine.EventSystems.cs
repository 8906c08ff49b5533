// Stand-in for Unity's event system (namespace UnityEngine.EventSystems): the pointer interfaces that the
// joystick implements and the event data that the host hands to them.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
