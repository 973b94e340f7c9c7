using UnityEngine;

/// <summary>
/// Finds the point under the pointer, casting from the camera and skipping the layers in
/// ignoreLayerMask. Null when nothing is hit.
/// </summary>
public static class ObjectPlacer
{
    public static CameraRayResult GetPointOnMesh(Camera camera, LayerMask ignoreLayerMask)
    {
        RaycastHit hit;
        bool isHit = Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, ~ignoreLayerMask);
        return ToResult(isHit, hit);
    }

    public static CameraRayResult GetPointOnMeshThickRaycast(Camera camera, LayerMask ignoreLayerMask, float radius)
    {
        RaycastHit hit;
        bool isHit = Physics.SphereCast(camera.ScreenPointToRay(Input.mousePosition), radius, out hit, Mathf.Infinity, ~ignoreLayerMask);
        return ToResult(isHit, hit);
    }

    private static CameraRayResult ToResult(bool isHit, RaycastHit hit)
    {
        if (!isHit)
        {
            return null;
        }

        return new CameraRayResult { Point = hit.point, HitTransform = hit.transform };
    }
}
