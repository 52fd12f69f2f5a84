/*
 * The level's monster counts by the icon the objective panel shows for them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelMonsterDictionary : Dictionary<Sprite, int>
{
}
