// Stand-in for hoMove, the waypoint mover of an outside path package: while enabled it walks its
// object along the waypoints that the scene gives, at its speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    /// <summary>The path's points, in world space, as the scene gives them.</summary>
    public Vector3[] waypoints = new Vector3[0];
    public float speed = 5f;
    /// <summary>Turns true when the object starts moving.</summary>
    public bool isStarted;
    /// <summary>Turns true when the object reaches the last waypoint.</summary>
    public bool isReached;
    int next;
    bool moving, stopped;

    void Update()
    {
        if (stopped || next >= waypoints.Length)
        {
            return;
        }
        if (!moving)
        {
            moving = true;
            isStarted = true;
        }
        transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, waypoints[next]) < 0.001f && ++next == waypoints.Length)
        {
            isReached = true;
        }
    }

    public void Stop()
    {
        stopped = true;
    }
}
