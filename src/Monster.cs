/*
 * One monster type of a wave: its prefab, how many come, monsterRate seconds apart, and whether it
 * flies along a waypoint path instead of walking to an end point.
 */
using UnityEngine;

[System.Serializable]
public class Monster
{
    public Transform monster;
    public int monsterCount;
    public float monsterRate;
    public bool isFlyingMonster;
}
