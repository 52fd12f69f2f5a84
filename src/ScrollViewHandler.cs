/*
 * Snaps a horizontal scroll list to the item nearest a center marker and tells the matching shop
 * manager to refresh its info. Start caches each item's RectTransform and measures the spacing
 * between the first two items. Update then finds the closest item every frame and eases the
 * content panel toward that item's slot unless the user is dragging. ManualLerpToItem overrides
 * the nearest-item target with a fixed index until CloseManualLerp is called, and the drag
 * callbacks pause snapping and disable the item buttons meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewHandler : MonoBehaviour
{
    public WindowType Window;
    public RectTransform MainScrollPanel;
    public GameObject[] TotalItems;
    public RectTransform CenterOfScrollingPanel;
    float[] distanceFromCenter;
    private bool draging = false;
    private int itemDistance;
    private int minItemNum;
    /// <summary>
    /// Reassigned in both Awake and OnEnable, so other classes reach the handler that was most
    /// recently enabled.
    /// </summary>
    public static ScrollViewHandler instance;
    public RectTransform[] TransformOfEachItem;
    public bool tempScroll;
    int manualNum;

    void OnEnable()
    {
        instance = this;
    }
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        int itemLength = TotalItems.Length;
        distanceFromCenter = new float[itemLength];
        TransformOfEachItem = new RectTransform[itemLength];
        for (int i = 0; i < itemLength; i++)
        {
            TransformOfEachItem[i] = TotalItems[i].GetComponent<RectTransform>();
        }
        //calculating the total distance which is ~= 500, but for Sure we will calculate 
        itemDistance = (int)Mathf.Abs(TransformOfEachItem[1].anchoredPosition.x - TransformOfEachItem[0].anchoredPosition.x);
    }
    void Update()
    {
        for (int i = 0; i < TotalItems.Length; i++)
        {
            // Compares world-space x only, so vertical offsets never affect which item counts as
            // nearest.
            distanceFromCenter[i] = Mathf.Abs(CenterOfScrollingPanel.transform.position.x - TotalItems[i].transform.position.x);
        }

        float minDistance = Mathf.Min(distanceFromCenter);
        for (int i = 0; i < TotalItems.Length; i++)
        {
            // On an exact tie the loop keeps the later index.
            if(minDistance == distanceFromCenter[i])
            {
                minItemNum = i;
            }
        }

        // A manual target takes priority over dragging: while tempScroll is set, the panel keeps
        // easing to manualNum even during a drag.
        if (tempScroll)
        {
            // Target x is minus index times spacing, so index 3 with spacing 500 gives a target of
            // -1500.
            LerpToCurrrentItem(manualNum * -itemDistance);
            ManageInfoOfItems();
        }
        else
        {
            if (!draging)
            {
                LerpToCurrrentItem(minItemNum * -itemDistance);
                ManageInfoOfItems();
            }
        }
    }
    void LerpToCurrrentItem(int position)
    {
        // Each frame covers Time.deltaTime*10 of the remaining gap, about a sixth of it at 60 fps.
        // This gives an ease-out that approaches the target without landing on it exactly.
        float newX = Mathf.Lerp(MainScrollPanel.anchoredPosition.x, position, Time.deltaTime * 10);
        Vector2 newPosition = new Vector2(newX, MainScrollPanel.anchoredPosition.y);
        MainScrollPanel.anchoredPosition = newPosition;

        ItemId_Calculator();
    }
    public void ManualLerpToItem(int _itemNum)//Special Functions for itemUnlockPanel
    {
        tempScroll = true;
        manualNum = _itemNum;
    }
    public void CloseManualLerp()
    {
        tempScroll = false;
    }

    public void StartDragging()
    {
        draging = true;
        AllItemsInterectable(false);
    }
    public void EndDragging()
    {
        draging = false;
        AllItemsInterectable(true);
    }

    void ManageInfoOfItems()
    {
        if (Window == WindowType.WeaponManager)
        {
            WeaponsManager.Instance.ManageInfo();
        }
        else if (Window == WindowType.ExplosiveManager)
        {
            ExplosivesManager.Instance.ManageInfo();
        }
        else if (Window == WindowType.DefenceManager)
        {
            DefenceManager.Instance.ManageInfo();
        }
    }
    void AllItemsInterectable(bool interactable)
    {
        foreach (GameObject obj in TotalItems)
        {
            obj.GetComponent<Button>().interactable = interactable;
        }
    }
    public int ItemId_Calculator()
    {
        int tempItemNum = 0;
        // Maps the nearest item's offset back to a one-based id on 500-unit steps: minItemNum 2
        // with itemDistance 500 gives 1000, so 3. Any value not listed, including anything past
        // 4000, yields 10.
        float tempNum = Mathf.Abs(minItemNum * -itemDistance);
        if(tempNum == 0)
        {
            tempItemNum = 1;
        }
        else if (tempNum == 500)
        {
            tempItemNum = 2;
        }
        else if (tempNum == 1000)
        {
            tempItemNum = 3;
        }
        else if (tempNum == 1500)
        {
            tempItemNum = 4;
        }
        else if (tempNum == 2000)
        {
            tempItemNum = 5;
        }
        else if (tempNum == 2500)
        {
            tempItemNum = 6;
        }
        else if (tempNum == 3000)
        {
            tempItemNum = 7;
        }
        else if (tempNum == 3500)
        {
            tempItemNum = 8;
        }
        else if (tempNum == 4000)
        {
            tempItemNum = 9;
        }
        else
        {
            tempItemNum = 10;
        }


        return tempItemNum;
    }
    public enum WindowType
    {
        WeaponManager,
        ExplosiveManager,
        DefenceManager,
        SpecialOfferManager
    }
}
