/*
 * The wheel's pointer: as the wheel turns, the slice whose collider passes under it becomes
 * WheelSpinScript.arrowSlice (slices count from 1).
 */
using UnityEngine;

public class WheelPointer : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        int slice = System.Array.IndexOf(WheelSpinScript.Instance.sliceArray, other.gameObject);
        if (slice >= 0)
        {
            WheelSpinScript.Instance.arrowSlice = slice + 1;
        }
    }
}
