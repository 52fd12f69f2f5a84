/*
 * Lets UI events set a static closing flag or close the shop's unlock panel.
 */
using UnityEngine;

public class ItemUnlockAnim : MonoBehaviour
{
    public static bool startClosing;

    public void CloseUnlockItemPanel()
    {
        startClosing = true;
    }

    public void CloseItem()
    {
        ShopUiHandler.Instance.CloseUnlockPanel();
    }
}
