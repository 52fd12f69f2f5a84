using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[HasSortingLayer(new string[] { "SortingLayerName" })]
public class Monster_StartPoint : MonoBehaviour
{
    public string SortingLayerName; //Any name you want

    public Transform endPointForThisStartPoint;

    [HideInInspector] public bool isPointFree = true;

    private void Update()
    {
        if (!isPointFree)
        {

            StartCoroutine(FreethePoint());

        }
    }

    IEnumerator FreethePoint()
    {
        yield return new WaitForSeconds(2);

        isPointFree = true;
    }
}
