/*
 * Intersects a ray with a horizontal floor or a constant-z wall and stores the hit point in
 * intersectPosition, which keeps its old value on a miss. Each check builds the plane from three
 * points and tests the segment from the ray origin to 10000 units along the ray.
 */
using UnityEngine;

public class CommonRaycast
{
    public Vector3 intersectPosition;

    /// <summary>
    /// 指定した高さの面とRayの交点 交点はCommonRaycast.intersectPositonに入っている
    /// </summary>
    /// <param name="floorHeight"></param>
    /// <param name="ray"></param>
    /// <returns></returns>
    public bool CheckHitFloor(float floorHeight, Ray ray)
    {
        // 地面
        // 3点を指定して平面を求める
        Plane plane = ComputePlane(new Vector3(0, floorHeight, 1), new Vector3(1, floorHeight, 0), new Vector3(0, floorHeight, 0));

        return IntersectSegmentPlane(ray.origin, ray.GetPoint(10000), plane);
    }

    /// <summary>
    /// 指定したZにある面とRayの交点 交点はCommonRaycast.intersectPositonに入っている
    /// </summary>
    /// <param name="wallZ"></param>
    /// <param name="ray"></param>
    /// <returns></returns>
    public bool CheckHitWall(float wallZ, Ray ray)
    {
        // 背面
        // 3点を指定して平面を求める
        Plane plane = ComputePlane(new Vector3(0, 1, wallZ), new Vector3(1, 0, wallZ), new Vector3(0, 0, wallZ));

        return IntersectSegmentPlane(ray.origin, ray.GetPoint(10000), plane);
    }

    /// <summary>
    /// Inside this class, this nested type hides UnityEngine.Plane; it stores a plane as n · x = d.
    /// </summary>
    class Plane
    {
        public Vector3 n;
        public float d;
    }
    private Plane ComputePlane(Vector3 a, Vector3 b, Vector3 c)
    {
        Plane plane = new Plane();
        plane.n = Vector3.Cross(b - a, c - a);
        plane.d = Vector3.Dot(plane.n, a);

        return plane;
    }
    private bool IntersectSegmentPlane(Vector3 a, Vector3 b, Plane p)
    {
        //始点と終点
        var ab = b - a;
        // t is the position along the segment. A ray starting at y 10 and pointing straight down
        // at a floor at 0 gives t = -10 / -10000 = 0.001 and hits at y 0. A parallel ray makes the
        // divisor zero, and the range test rejects that result.
        var t = (p.d - Vector3.Dot(p.n, a)) / Vector3.Dot(p.n, ab);
        if (t >= 0.0 && t <= 1.0)
        {
            // 交点を指定
            intersectPosition = a + t * ab;
            return true;
        }

        return false;
    }
}
