/*
 * One wave of a level: the monster types it spawns, started monsterTypeRate seconds apart.
 */
[System.Serializable]
public class Wave
{
    public Monster[] monstersType;
    public float monsterTypeRate;
}
