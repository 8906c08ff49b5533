/*
 * Feeds the ramp texture and offset to the shared material on each rendered camera frame, then
 * blits the source image through that material into the destination.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Grayscale")]
public class GrayscaleEffect : ImageEffectBase
{
    public Texture textureRamp;                 // Monochrome color ramp
    public float rampOffset;                    // Offset into the ramp

    // Postprocess the image
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {

        material.SetTexture("_RampTex", textureRamp);
        material.SetFloat("_RampOffset", rampOffset);

        Graphics.Blit(source, destination, material);       
    }
}
