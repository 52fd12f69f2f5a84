// Stand-ins for the plug-ins the game's scripts use: Anima2D's SpriteMeshInstance (sorting of a
// skinned sprite), Smart2DWaypoints' RandomWaypoint (an ellipse of points around its object) and the
// HasSortingLayer inspector attribute.
using System;
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }
}

namespace Assets.Plugins.Smart2DWaypoints.Scripts
{
    public class RandomWaypoint : MonoBehaviour
    {
        public float width = 2f;
        public float height = 1f;
        public int pointCount = 24;

        // The ellipse around this object, closed: the last point repeats the first.
        public Vector3[] GetEllipsePoints()
        {
            Vector3[] points = new Vector3[pointCount + 1];
            for (int i = 0; i <= pointCount; i++)
            {
                double angle = 2 * Math.PI * i / pointCount;
                points[i] = transform.position + new Vector3(width / 2 * (float)Math.Cos(angle), height / 2 * (float)Math.Sin(angle), 0);
            }
            return points;
        }
    }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class HasSortingLayer : Attribute
{
    public HasSortingLayer(string[] fieldNames) { }
}
