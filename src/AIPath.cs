/*
 * Builds a route of waypoint positions between two transforms, taken from a list of scene points.
 * The static GetListPos reads the singleton that Awake sets, so Awake must have run first. It
 * starts at the first transform and picks the waypoint that best lies between both ends. It then
 * steps repeatedly to the nearest waypoint at least minHighCheck lower or higher until it reaches
 * the target's height. The list is reversed before it is returned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AIPath : MonoBehaviour
{
    public List<GameObject> lstPoint = new List<GameObject>();
    private float minHighCheck = 1;
    public static AIPath instance;
    void Awake()
    {
        instance = this;
    }

    public Vector3 GetNearestPoint(Transform t,Transform t2)
    {
        Debug.Log(t.name);
        // Only points in the band from t.y minus minHighCheck up to t.y count. They are ranked by
        // the summed 2D distance to t and t2. For example, with t at (0,3) and t2 at (4,3), a
        // point at (2,3) scores 2+2=4, which beats (0,2.5) at 0.5+4.03=4.53.
        var listNew = lstPoint.Where(s => s.transform.position.y <= t.transform.position.y && t.transform.position.y - s.transform.position.y <= minHighCheck).OrderBy(s => Vector2.Distance(s.transform.position, t.transform.position) + Vector2.Distance(s.transform.position, t2.transform.position)).ToList();
        // lstPoint must hold at least one waypoint, since index 0 is the last fallback.
        var first = lstPoint[0];
        if (listNew.Count > 0) first = listNew[0];
        else
        {
            // When nothing lies within one step, any lower point is accepted. If no lower point
            // exists at all, the first waypoint is kept.
            listNew = lstPoint.Where(s => s.transform.position.y <= t.transform.position.y).OrderBy(s => Vector2.Distance(s.transform.position, t.transform.position) + Vector2.Distance(s.transform.position, t2.transform.position)).ToList();
            if (listNew.Count > 0) first = listNew[0];
        }
        return first.transform.position;
    }
    public Vector3 GetNearestPoint(Vector3 p,int dir)
    {
        GameObject first = null;
        if (dir == 1)
        {
            // dir 1 means descending: it takes the nearest point at least minHighCheck below p.
            // With none, p itself is returned.
            first = lstPoint.Where(s => s.transform.position.y <= p.y - minHighCheck).OrderBy(s => Vector2.Distance(s.transform.position, p)).FirstOrDefault();
        }
        else
        {
            // The ascending counterpart: it takes the nearest point at least minHighCheck above p.
            first = lstPoint.Where(s => s.transform.position.y >= p.y + minHighCheck).OrderBy(s => Vector2.Distance(s.transform.position, p)).FirstOrDefault();
        }

        return first == null ? p : first.transform.position;
    }

    public static List<Vector3> GetListPos(Transform t,Transform t2)
    {
        List<Vector3> posList = new List<Vector3>();
        posList.Add(t.transform.position);
        // dir 1 means the start is above the target, so the loop descends; -1 means it ascends.
        var dir = t.position.y>t2.position.y?1:-1;
        var largestPos = instance.GetNearestPoint(t,t2);
        
        if (!posList.Contains(largestPos)) posList.Add(largestPos);
        int vong = 0;
        if (dir == 1)
            while (largestPos.y >= t2.transform.position.y+instance.minHighCheck)
            {
                // Caps the walk at about a thousand steps. When no further point exists,
                // GetNearestPoint keeps returning the same position, so the loop would otherwise
                // never end.
                if (vong > 1000) break;

                largestPos = instance.GetNearestPoint(largestPos, dir);
                if (!posList.Contains(largestPos)) posList.Add(largestPos);
                vong += 1;
            }
        else
            while (largestPos.y <= t2.transform.position.y - instance.minHighCheck)
            {
                if (vong > 1000) break;
                largestPos = instance.GetNearestPoint(largestPos, dir);
                if (!posList.Contains(largestPos)) posList.Add(largestPos);
                vong += 1;
            }
        // After reversing, the start transform's position is the last entry.
        posList.Reverse();
        return posList;
    }
}
