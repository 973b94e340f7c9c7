using UnityEngine;

/// <summary>
/// What ObjectPlacer found under the pointer.
/// </summary>
public class CameraRayResult
{
    public Vector3 Point;
    public Transform HitTransform;
}
