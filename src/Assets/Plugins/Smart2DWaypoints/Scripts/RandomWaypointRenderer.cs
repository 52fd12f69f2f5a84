/*
 * Draws the ellipse of points returned by the RandomWaypoint on the same object as one
 * LineRenderer polyline. It is drawn once in Awake, so later changes to the waypoint are not
 * redrawn.
 */
using UnityEngine;

namespace Assets.Plugins.Smart2DWaypoints.Scripts
{
    [RequireComponent(typeof(RandomWaypoint))]
    [RequireComponent(typeof(LineRenderer))]
    public class RandomWaypointRenderer : MonoBehaviour
    {
        private RandomWaypoint _randomWaypoint;
        private LineRenderer _lineRenderer;

        // Use this for initialization
        public void Awake()
        {
            // Cache the required components
            _randomWaypoint = GetComponent<RandomWaypoint>();
            _lineRenderer = GetComponent<LineRenderer>();
            _lineRenderer.sortingOrder = 10;

            Vector3[] points = _randomWaypoint.GetEllipsePoints();

            // Set up the line renderer
            _lineRenderer.SetVertexCount(points.Length);
            for (int i = 0; i < points.Length; i++)
            {
                _lineRenderer.SetPosition(i, points[i]);
            }
        }
    }
}
