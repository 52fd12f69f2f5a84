/*
 * Keeps the player's coin tallies as separate counters. Only CollectCoins also refreshes the coin
 * text and pops the coin bar, and the other methods just add to their score.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : MonoBehaviour
{
    public static CoinManager instance;

    public int currentCoins;
    public int TotalCoinScore;
    public int killScore;
    public int lootScore;
    public int multiScore;
    public int doubleScore;


    public Text coin_Text;
    public int healthBonus = 100;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    
    }

    void Update()
    {
       
    }

    /// <summary>
    /// The amount is not checked, so a negative value also lowers the shown coins.
    /// </summary>
    public void CollectCoins(int coinAmount)
    {
         currentCoins += coinAmount;
       coin_Text.text = currentCoins.ToString();
       PopupAnimation.instance.PopupEffect(GiftsManager.Instance.coinBar.gameObject);
    }

    public void KillCoins(int coinAmount)
    {
        killScore += coinAmount;
    }
    public void LootCoins(int coinAmount)
    {
        lootScore += coinAmount;
    }
    public void MultiKillCoins(int coinAmount)
    {
        multiScore += coinAmount;
    }
    public void TotalScore(int scoreAmount)
    {
        TotalCoinScore += scoreAmount;
    }
}
