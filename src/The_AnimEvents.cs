/*
 * Receives animation events and passes each one to GamePanelManager's matching score increment.
 * The double-score event also asks AdsManager to show an interstitial ad.
 */
using UnityEngine;

public class The_AnimEvents : MonoBehaviour
{

    void Start()
    {

    }

    public void KillScore_Event()
    {
        GamePanelManager.instance.KillScoreIncrement();
    }

    public void LootScore_Event()
    {
        GamePanelManager.instance.LootScoreIncrement();
    }

    public void MultiScore_Event()
    {
        GamePanelManager.instance.MultiKillScoreIncrement();
    }

    public void HealthScore_Event()
    {
        GamePanelManager.instance.HealthScoreIncrement();
    }

    public void DoubleScore_Event()
    {
        GamePanelManager.instance.DoubleScoreIncrement();
        AdsManager.Instance.GameInterestitialAds();
    }

}
