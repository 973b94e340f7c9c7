/*
 * Tests whether a point lies inside a mesh by casting a ray from the bounds center through the
 * point and looking for a triangle hit beyond the point. All coordinates are shifted so the bounds
 * center becomes the origin, which lets the ray test start at the origin and use the
 * center-to-point vector as its direction.
 */
using UnityEngine;

/// <summary>
/// https://answers.unity.com/questions/150634/how-to-know-if-a-point-is-inside-a-mesh.html
/// https://msdn.microsoft.com/en-us/library/bb613553(v=vs.85).aspx
/// </summary>
public static class MeshExtension
{
    public static bool PointIsWithin(this Mesh mesh, Vector3 point)
    {
        var vectorToPoint = point - mesh.bounds.center;
        // Vertices are read in consecutive groups of three, without the triangles index array, and
        // any leftover vertices after the last full triple are ignored.
        for (var i = 0; i < mesh.vertices.Length - 2; i += 3)
        {
            var vert0 = mesh.vertices[i] - mesh.bounds.center;
            var vert1 = mesh.vertices[i + 1] - mesh.bounds.center;
            var vert2 = mesh.vertices[i + 2] - mesh.bounds.center;
            if (RayWithinTriangle(vectorToPoint, vert0, vert1, vert2))
            {
                return true;
            }
        }
        return false;
    }

    private static bool RayWithinTriangle(Vector3 point, Vector3 v0, Vector3 v1, Vector3 v2)
    {
        Vector3 intersectionPoint;
        var hit = RayIntersectsTriangle(point, v0, v1, v2, out intersectionPoint);
        if (hit)
        {
            var pointLength = point.sqrMagnitude;
            var interPointLength = intersectionPoint.sqrMagnitude;
            // Squared lengths compare distances without square roots; for example, point (0,0,1)
            // against a hit at (0,0,2) gives 1 < 4, so the face lies beyond the point.
            return pointLength < interPointLength;
        }
        return false;
    }

    // http://msdn.microsoft.com/library/windows/desktop/ee416324(v=vs.85).aspx
    /// <param name="direction">Input vector direction</param>
    /// <param name="v0">First vertice of triangle</param>
    /// <param name="v1">Second vertice of triangle</param>
    /// <param name="v2">Third vertice of triangle</param>
    /// <param name="intersectionPoint">Point were ray intersects trianngle</param>
    /// <returns>True if ray intersects. Otherwise false</returns>
    private static bool RayIntersectsTriangle(Vector3 direction, Vector3 v0, Vector3 v1, Vector3 v2, out Vector3 intersectionPoint)
    {
        intersectionPoint = new Vector3();
        var edge1 = v1 - v0;
        var edge2 = v2 - v0;
        var pvec = Vector3.Cross(direction, edge2);
        var det = Vector3.Dot(edge1, pvec);
        // A near-zero determinant means the ray runs parallel to the triangle's plane.
        if (det > -0.00001f && det < 0.00001f)
        {
            return false;
        }

        var inv_det = 1f / det;
        var tvec = Vector3.zero - v0;
        var u = inv_det * Vector3.Dot(tvec, pvec);
        if (u < 0 || u > 1)
        {
            return false;
        }

        Vector3 qvec = Vector3.Cross(tvec, edge1);
        var v = inv_det * Vector3.Dot(direction, qvec);
        if (v < 0 || u + v > 1)
        {
            return false;
        }

        // u and v are barycentric coordinates and t is the distance along direction; for example,
        // direction (0,0,1) with triangle (-1,-1,2),(1,-1,2),(-1,1,2) gives det -4, u 0.5, v 0.5,
        // t 2 and a hit at (0,0,2).
        var t = inv_det * Vector3.Dot(edge2, qvec);
        if (t > 0.00001f)
        {
            intersectionPoint[0] = direction[0] * t;
            intersectionPoint[1] = direction[1] * t;
            intersectionPoint[2] = direction[2] * t;
            return true;
        }
        return false;
    }
}
