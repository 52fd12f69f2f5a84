// The "LevelSelection" scene: the level map with its twenty levels, the coin, potion and boost
// counters, the rate-us panel, the spinner and the in-app offer panels.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class LevelSelectionScene
    {
        public static void Build()
        {
            GameObject root = Make.Ui("LevelMap", null);
            LevelManager map = root.AddComponent<LevelManager>();
            map.coinTxt = Make.Label("Coins", root.transform);
            map.potionTxt = Make.Label("Potions", root.transform);
            map.boostTxt = Make.Label("Boosts", root.transform);

            map.levelMap = Make.Ui("Map", root.transform).AddComponent<ScrollRect>();
            map.levelMap.horizontalScrollbar = Make.Ui("MapScroll", root.transform).AddComponent<Scrollbar>();
            Player.drags["MapScroll"] = new Player.Drag { move = amount => map.levelMap.horizontalScrollbar.value += amount };
            map.allLevels = new Button[Levels.Count];
            for (int level = 1; level <= Levels.Count; level++)
            {
                GameObject button = Make.Ui("Level" + level, map.levelMap.transform, level * 2, 0);
                LevelSystem levelSystem = button.AddComponent<LevelSystem>();
                levelSystem.levelNumber = level;
                levelSystem.levelWave = Levels.Waves(level);
                levelSystem.giftsQuantity = Levels.Gifts(level);
                button.AddComponent<Image>();
                Button press = button.AddComponent<Button>();
                press.interactable = false;
                press.onClick.AddPersistentListener(levelSystem, nameof(LevelSystem.SelectLevel));
                button.AddComponent<Animator>().enabled = false;
                Make.Ui("Unlocked", button.transform, active: false);
                map.allLevels[level - 1] = press;
            }

            map.rateUsPanel = Make.Ui("RateUsPanel", root.transform, active: false);
            Make.Label("RateUsText", map.rateUsPanel.transform, "Enjoying the game? Rate us!");
            Make.Button("RateNow", map.rateUsPanel.transform, map, nameof(LevelManager.RateUsNow));
            Make.Button("RateLater", map.rateUsPanel.transform, map, nameof(LevelManager.RateUsLater));

            Make.Button("Back", root.transform, map, nameof(LevelManager.GoToMainMenu));
            Make.Button("Shop", root.transform, map, nameof(LevelManager.GoToShopMenu));
            map.spinnerAnim = Make.Button("Spinner", root.transform, map, nameof(LevelManager.SpinnerButton)).gameObject.AddComponent<Animator>();
            map.inAppCoin = OfferPanel("CoinOfferPanel", root.transform);
            map.InAppBoost = OfferPanel("BoostOfferPanel", root.transform);
            map.inAppPotion = OfferPanel("PotionOfferPanel", root.transform);
            Make.Button("CoinOffer", root.transform, map, nameof(LevelManager.InAppCoinButton));
            Make.Button("BoostOffer", root.transform, map, nameof(LevelManager.InAppBoostButton));
            Make.Button("PotionOffer", root.transform, map, nameof(LevelManager.InAppPotionButton));
        }

        // An offer panel whose Close button hides it, wired in the inspector.
        public static GameObject OfferPanel(string name, Transform parent)
        {
            GameObject panel = Make.Ui(name, parent, active: false);
            Make.Toggle("Close" + name.Replace("Panel", ""), panel.transform, panel, false);
            return panel;
        }
    }
}
