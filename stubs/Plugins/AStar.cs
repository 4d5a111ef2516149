// Stand-in for the A* Pathfinding Project 3.x (AIPath, Seeker global; Path in Pathfinding): straight-line movement, no graph.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    // A path: the points to walk through.
    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
    }
}

// Moves its transform straight toward target at speed units/s each frame while canMove, stopping on the target.
public class AIPath : MonoBehaviour
{
    public Transform target;
    public float speed = 3;
    public bool canMove = true;

    void Update()
    {
        if (!canMove || target == null) return;
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
}

// Hands back a straight path from start to end through the callback, at once.
public class Seeker : MonoBehaviour
{
    public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
    {
        var p = new Path();
        p.vectorPath.Add(start);
        p.vectorPath.Add(end);
        callback?.Invoke(p);
        return p;
    }
}
