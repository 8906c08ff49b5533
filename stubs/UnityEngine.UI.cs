// Stand-in for Unity's UI package (namespace UnityEngine.UI): the Image and Text that the scripts use.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
