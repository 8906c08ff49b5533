// Stand-in for the Standard Assets' ImageEffectBase, the base of the three image effects: the shader set on
// the camera and the material made once from it.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material made;

	public Material material
	{
		get
		{
			if (made == null)
				made = new Material(shader);
			return made;
		}
	}
}
