/*
 * Marks a daily reward item or a wheel slice with the reward it gives and how many.
 */
using UnityEngine;

public class ItemType : MonoBehaviour
{
    public enum RewardType { Coins, Dynamite, Presto, Reviver }

    public RewardType rewardType;
    public int GiveThisCount;
}
