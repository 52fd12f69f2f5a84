using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferManager : MonoBehaviour
{
    MainShopManager main;
    public static SpecialOfferManager Instance;
    void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        main = MainShopManager.Instance;
    }
    void OnDisable()
    {
        main.SavePlayerPrefs();
    }

}
