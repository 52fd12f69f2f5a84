/*
 * Moves a flying monster along its Path_Waypoint, round and round, once Run is called. Pause holds it
 * where it is (frozen or dying) and Resume lets it go on.
 */
using UnityEngine;

public class WaypointsMover : MonoBehaviour
{
    public Path_Waypoint Path;
    public float speed = 2f;

    int currentWaypoint;
    bool isRunning;
    bool isPaused;

    public void Run()
    {
        currentWaypoint = Path.FirstWaypoint;
        isRunning = true;
        isPaused = false;
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void Resume()
    {
        isPaused = false;
    }

    void Update()
    {
        if (!isRunning || isPaused || Path == null)
        {
            return;
        }

        Vector3 target = Path.GetWaypoint(currentWaypoint).position;
        transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);

        if (Vector2.Distance(transform.position, target) <= 0)
        {
            currentWaypoint++;
        }
    }
}
