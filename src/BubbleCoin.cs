/*
 * The coin inside a bubble gift. When the bubble's collect animation calls ReadyToFly, the coin
 * leaves the bubble, which DestroyBubbleCoin then removes, and flies to the coin bar (no longer to be
 * tapped), where it adds bubbleCoinReward to the coins and the loot, as CoinGiftManager does for a
 * monster's coin.
 */
using UnityEngine;

public class BubbleCoin : MonoBehaviour
{
    bool readyToFly;

    public void AnimateToFly()
    {
        transform.SetParent(null, true);
        GetComponent<BoxCollider>().enabled = false;
        readyToFly = true;
    }

    void Update()
    {
        if (readyToFly)
        {
            transform.position = Vector2.MoveTowards(transform.position, GiftsManager.Instance.coinBar.position, Time.deltaTime * 15f);
            if (Vector2.Distance(transform.position, GiftsManager.Instance.coinBar.position) <= 0)
            {
                readyToFly = false;
                GameManager.Instance.CoinReachedSound(0.7f);
                CoinManager.instance.CollectCoins(GiftsManager.Instance.bubbleCoinReward);
                CoinManager.instance.LootCoins(GiftsManager.Instance.bubbleCoinReward);
                Destroy(gameObject);
            }
        }
    }
}
