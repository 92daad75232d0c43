// Stand-in for the A* Pathfinding Project's Seeker and Path; not the real package. The scene has no graph, so the
// search is the straight line from the start point to the end point, and it is done within StartPath.
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath;
    }

    public class Seeker : MonoBehaviour
    {
        public bool IsDone() => true;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            var path = new Path { vectorPath = new List<Vector3> { start, end } };
            callback(path);
            return path;
        }
    }
}
