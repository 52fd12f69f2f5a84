/*
 * Holds an integer Id and makes the last enabled instance the static Instance.
 */
using UnityEngine;

public class GetId : MonoBehaviour
{
    public int Id;

    public static GetId Instance;

    private void OnEnable()
    {
        Instance = this; 
    }
}
