using UnityEngine;

[AddComponentMenu("Image Effects/Edge Detection (Color)")]
[ExecuteInEditMode]
public class EdgeDetectEffect : ImageEffectBase
{
    // Edge detection threshold,  0.0 means only edges are visible, 1.0 is a special value, everything
    // is black except for edges (edges are still computed normally)
    public float threshold = 0.2f;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // The shader receives the squared threshold, so 0.2 becomes 0.04. The property name must
        // match the shader's spelling.
        material.SetFloat("_Treshold", threshold * threshold);

        Graphics.Blit(source, destination, material);
    }
}
