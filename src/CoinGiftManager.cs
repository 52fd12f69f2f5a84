using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CoinGiftManager : MonoBehaviour
{
    private bool readyToFly;
    private Transform coinTarget;
    // Start is called before the first frame update

    private void Start()
    {
        StartCoroutine(AutoFly());
    }

    // Update is called once per frame
    void Update()
    {
        if (readyToFly)
        {

            gameObject.transform.parent.position = Vector2.MoveTowards(transform.parent.position, coinTarget.position, Time.deltaTime * 15f);
            if ((Vector2.Distance(gameObject.transform.parent.position, coinTarget.position)) <= 0)
            {
                CoinReachedTarget(); 
            }
        }
        else
        {
            return;
        }
    }

    public void AnimateCoinToFlyAway(Transform _target)
    {
        readyToFly = true;
        coinTarget = _target;
    }

    private void CoinReachedTarget()
    {
        GameManager.Instance.CoinReachedSound(0.7f);
        GiftsManager.Instance.activeGifts.Remove(gameObject.transform.parent.gameObject); // Removeing the gift list...
        Destroy(gameObject.transform.parent.gameObject);  // Destroying the whole gift object
        CoinManager.instance.CollectCoins(GiftsManager.Instance.coinRewardedAmount); // Collecting coin into my currentCoins
        CoinManager.instance.LootCoins(GiftsManager.Instance.coinRewardedAmount); // Collecting coin into LootScore
    }

    public IEnumerator AutoFly()
    {
        yield return new WaitForSeconds(5);
        AnimateCoinToFlyAway(GiftsManager.Instance.coinBar);
        readyToFly = true;
    }
}
