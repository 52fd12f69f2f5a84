/*
 * Shows a gift's count on its text mesh. Once the saved FreeCoinFirst flag is 1, the count becomes
 * 500 instead of the inspector value.
 */
using UnityEngine;
using PreviewLabs;

public class MysteryGift : MonoBehaviour
{
    public enum AllMysteryGifts { Coin, Uzi, M16, Dynamite, Molotov, Iceburg }

    public AllMysteryGifts mysteryGift;

    public TextMesh countTxt;

    public int countValue = 1;

    void Start()
    {
        if (PreviewLabs.PlayerPrefs.GetInt("FreeCoinFirst") == 1)
        {
            countValue = 500;
        }

        countTxt.text = countValue.ToString();
    }
}
