using UnityEngine;

/// <summary>
/// Runs in edit mode too. material comes from ImageEffectBase.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase
{
    public Texture textureRamp;

    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Set the Color Ramp Texture
        material.SetTexture("_RampTex", textureRamp);


        // Renders the source through the ramp material into the camera's output.
        Graphics.Blit(source, destination, material);
    }
}
