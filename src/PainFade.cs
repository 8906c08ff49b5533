/*
 * FadeIn turns its own object into a centred GUITexture that holds a one-pixel texture of the
 * given colour. DoFade then takes the alpha from 1 down to 0 over fadeLength seconds and destroys
 * the object and the texture.
 */
using UnityEngine;
using System.Collections;

public class PainFade : MonoBehaviour
{

	[HideInInspector]
	public GameObject painFadeObj;
	
	public void FadeIn(Color color, float fadeLength)
	{
		Texture2D tex = new Texture2D(1, 1);
		tex.SetPixel(0, 0, color);
		tex.Apply();

		painFadeObj = gameObject;
		painFadeObj.layer = 14;
		painFadeObj.AddComponent<GUITexture>();
		// GUITexture positions are in viewport units, so 0.5, 0.5 is the screen centre.
		painFadeObj.transform.position = new Vector3(0.5f, 0.5f, 1000);
		painFadeObj.guiTexture.texture = tex;

		StartCoroutine(DoFade(fadeLength, true));
	}
	
	private IEnumerator DoFade(float fadeLength, bool destroyTexture)
	{
		Vector4 tempColorVec = guiTexture.color;
		tempColorVec.w = 0;
		guiTexture.color = tempColorVec;
		
		float time = 0f;
		while(time < fadeLength)
		{
			time += Time.deltaTime;
			// The alpha runs from fadeLength down to 0: at 0.25 seconds into a 0.75-second fade it
			// is about 0.67.
			tempColorVec.w = Mathf.InverseLerp(fadeLength, 0, time);
			guiTexture.color = tempColorVec;
			yield return null;
		}
		
		Destroy(gameObject);
		if(destroyTexture)
			Destroy(guiTexture.texture);
	}
}
