/*
 * A flying monster's path: the waypoints are this object's children, circled in order. The first one
 * is taken out of the path while a new monster picks its first target (WaypointFirst_OUT, then
 * WaypointFirst_IN), so a monster that appears at the flying point heads straight on to the next.
 */
using UnityEngine;

public class Path_Waypoint : MonoBehaviour
{
    bool isFirstOut;

    public void WaypointFirst_OUT()
    {
        isFirstOut = true;
    }

    public void WaypointFirst_IN()
    {
        isFirstOut = false;
    }

    public int FirstWaypoint
    {
        get { return isFirstOut && transform.childCount > 1 ? 1 : 0; }
    }

    public Transform GetWaypoint(int _index)
    {
        return transform.GetChild(_index % transform.childCount);
    }
}
