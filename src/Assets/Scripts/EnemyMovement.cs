/*
 * Chases the player with the Pathfinding Seeker: a path from the body collider's center to the
 * player is requested every 0.2 seconds whenever the seeker is idle. Each physics step pushes the
 * rigidbody toward the current waypoint, moves on to the next waypoint once within
 * nextwaypointDistance, and flips the sprite by horizontal direction.
 */
using UnityEngine;
using Pathfinding;

public class EnemyMovement : MonoBehaviour
{

    // 基础属性
    public float speed = 2000;
    public float nextwaypointDistance = 3f;
    public float rotatespeed = 5f;
    public Vector3 lookdirection = Vector3.right;

    // 其他内部元素
    public Transform target;

    private Path path;
    private int currentwaypoint;
    private bool reachpathend;

    private GameObject body;
    private Vector2 bodycollpos;
    private Vector2 bodycolloffset;


    // Ai组件们
    private Seeker seeker;
    private Rigidbody2D rb;


    // Start is called before the first frame update
    void Start()
    {
        seeker = GetComponent<Seeker>();
        rb = GetComponent<Rigidbody2D>();

        InvokeRepeating("SeekPath", 0f, 0.2f);
        body = transform.Find("Body").gameObject;
        bodycolloffset = body.GetComponent<CapsuleCollider2D>().offset;

        target = GameObject.Find("Player").transform;
    }




    public void SeekPath()
    {
        if (seeker.IsDone())
        { // 自动寻路
            // Starting from rb.position plus the collider offset makes paths and waypoint
            // distances use the body's center, not the pivot.
            seeker.StartPath(rb.position + bodycolloffset, target.position, onPathComplete);
        }
    }
    public void onPathComplete(Path p)
    {
        // Failed paths are dropped, so the enemy keeps following the previous one, and a new path
        // restarts at waypoint 0.
        if (p.error == false)
        {
            path = null;
            path = p;
            currentwaypoint = 0;
        }
    }

    private void MoveToPlayer()
    {
        if (path == null)
            return;
        if (currentwaypoint >= path.vectorPath.Count)
        {
            reachpathend = true;
            return;
        }
        reachpathend = false;

        bodycollpos = rb.position + bodycolloffset;

        float distance = Vector2.Distance(path.vectorPath[currentwaypoint], bodycollpos);

        // At most one waypoint is passed per step: with the default 3, a waypoint 2.5 away is
        // passed and the next one is steered to.
        if (distance < nextwaypointDistance)
        {
            currentwaypoint++;

            if (currentwaypoint >= path.vectorPath.Count)
            {
                reachpathend = true;
                return;
            }
        }


        
       
        Vector2 nextdirection = ((Vector2)path.vectorPath[currentwaypoint] - bodycollpos).normalized;
        // With speed 2000 and a 0.02 s fixed step, this is a force of 40 per step.
        Vector2 force = nextdirection * speed * Time.deltaTime;


        rb.AddForce(force);
        // 只添加左右朝向调控
        lookdirection = nextdirection; //加入朝向
        if (lookdirection.x > 0.01f)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }


    }
    private void FixedUpdate()
    {
        MoveToPlayer();
    }
}
