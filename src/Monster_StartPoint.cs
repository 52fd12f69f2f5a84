/*
 * Reopens a spawn point two seconds after the spawner marks it busy. isFreeing keeps Update from
 * starting a second timer while one is already running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[HasSortingLayer(new string[] { "SortingLayerName" })]
public class Monster_StartPoint : MonoBehaviour
{
    public string SortingLayerName; //Any name you want

    public Transform endPointForThisStartPoint;

    [HideInInspector] public bool isPointFree = true;
    bool isFreeing;

    private void Update()
    {
        if (!isPointFree && !isFreeing)
        {
            isFreeing = true;
            StartCoroutine(FreethePoint());

        }
    }

    IEnumerator FreethePoint()
    {
        yield return new WaitForSeconds(2);

        isPointFree = true;
        isFreeing = false;
    }
}
