/*
 * Monster counts of a level by the monsters' uniqueID.
 */
using System.Collections.Generic;

[System.Serializable]
public class MonsterDictionary : Dictionary<string, int>
{
    public void CopyFrom(IDictionary<string, int> dict)
    {
        Clear();
        foreach (KeyValuePair<string, int> pair in dict)
        {
            Add(pair.Key, pair.Value);
        }
    }
}
