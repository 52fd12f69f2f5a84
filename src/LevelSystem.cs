/*
 * Holds the setup for one level button: selecting it shows an interstitial ad, stores the level
 * number, waves and gift count in TheLevel statics, and loads the Game scene.
 */
using UnityEngine;

public class LevelSystem : MonoBehaviour
{
    public int levelNumber;

    [Header("Level Waves")]
    public Wave[] levelWave;


    #region Gifts

    [Range(0, 4)]
    public int giftsQuantity = 1;

    #endregion

    public void SelectLevel()
    {
        AdsManager.Instance.AdmobInterstitial();

        SoundManager.Instance.PlayButtonSound();
        TheLevel.LevelNumber = levelNumber;
        LoadingManager.Instance.LoadNewScene("Game");
        TheLevel.TheWave = levelWave;
        TheLevel.giftsAmount = giftsQuantity;
    }


}
