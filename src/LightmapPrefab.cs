/*
 * Keeps a renderer's baked lightmap index and scale/offset on the object. On Start it either
 * records them from the renderer or writes the stored values back onto it.
 */
using UnityEngine;

public class LightmapPrefab : MonoBehaviour
{
    public Vector4 LightMapScaleOffSet;
    public int LightMapIndex;

    private Renderer _renderer;

    public Renderer Renderer
    {
        get
        {
            if (_renderer == null)
            {
                _renderer = GetComponent<Renderer>();
                if (_renderer == null)
                {
                    _renderer = GetComponentInChildren<Renderer>();
                }
            }
            return _renderer;
        }
    }

    private void Start()
    {
        if (Renderer)
        {
            // An index of 0 with a zero scale/offset counts as nothing stored, so a real lightmap
            // 0 with zero offset is recaptured rather than restored.
            if (LightMapIndex == 0 && LightMapScaleOffSet == default(Vector4))
            {
                LightMapIndex = Renderer.lightmapIndex;
                LightMapScaleOffSet = Renderer.lightmapScaleOffset;
            }
            else
            {
                RestoreLightMap();
            }
        }
    }

    private void RestoreLightMap()
    {
        Renderer.lightmapIndex = LightMapIndex;
        Renderer.lightmapScaleOffset = LightMapScaleOffSet;
    }
}
