// The "MainMenu" scene: the main canvas and its buttons, the settings, credits, quit and rate-us
// panels, the three in-app offer panels, the daily reward and the bonus wheel.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class MainMenuScene
    {
        public static void Build()
        {
            GameObject root = Make.Obj("MainMenu");
            MainMenuManager menu = root.AddComponent<MainMenuManager>();

            menu.mainCanvas = Make.Ui("MainCanvas", root.transform);
            Transform main = menu.mainCanvas.transform;
            Make.Button("Shop", main, menu, nameof(MainMenuManager.ShopButton));
            Make.Button("Levels", main, menu, nameof(MainMenuManager.LevelSelection));
            Make.Button("Settings", main, menu, nameof(MainMenuManager.SettingButton));
            Make.Button("Exit", main, menu, nameof(MainMenuManager.ExitButton));
            Make.Button("RateUs", main, menu, nameof(MainMenuManager.RateUsButton));
            Make.Button("CoinOffer", main, menu, nameof(MainMenuManager.InAppCoinButton));
            Make.Button("BoostOffer", main, menu, nameof(MainMenuManager.InAppBoostButton));
            Make.Button("PotionOffer", main, menu, nameof(MainMenuManager.InAppPotionButton));
            Button spinner = Make.Button("Spinner", main, menu, nameof(MainMenuManager.SpinWheel));
            menu.spinnerAnim = spinner.gameObject.AddComponent<Animator>();
            Make.Ui("SpinnerIcon", spinner.transform);
            Make.Ui("SpinnerGlow", spinner.transform);

            menu.settingPanel = Make.Ui("SettingsPanel", root.transform, active: false);
            SoundSettings sound = menu.settingPanel.AddComponent<SoundSettings>();
            AddSoundButtons(sound, menu.settingPanel.transform);
            Make.Button("Credits", menu.settingPanel.transform, menu, nameof(MainMenuManager.ShowCredits));
            Make.Button("SettingsBack", menu.settingPanel.transform, menu, nameof(MainMenuManager.BackSetting));

            menu.creditPanel = Make.Ui("CreditsPanel", root.transform, active: false);
            Make.Label("CreditsText", menu.creditPanel.transform, "Made by the game's team. Thanks for playing!");
            menu.creditSlider = Make.Ui("CreditScroll", menu.creditPanel.transform).AddComponent<Scrollbar>();
            Player.drags["CreditScroll"] = new Player.Drag
            {
                begin = menu.EventDrag_Credit,
                move = amount => menu.creditSlider.value += amount,
                end = menu.EventEndDrag_Credit,
            };
            Make.Button("CreditsHome", menu.creditPanel.transform, menu, nameof(MainMenuManager.GoHome_Credit));

            menu.quitPanel = Make.Ui("QuitPanel", root.transform, active: false);
            Make.Label("QuitQuestion", menu.quitPanel.transform, "Do you really want to quit?");
            Make.Button("QuitYes", menu.quitPanel.transform, menu, nameof(MainMenuManager.QuitYes));
            Make.Button("QuitNo", menu.quitPanel.transform, menu, nameof(MainMenuManager.QuitNo));

            menu.rateUsPanel = Make.Ui("RateUsPanel", root.transform, active: false);
            Make.Button("RateNow", menu.rateUsPanel.transform, menu, nameof(MainMenuManager.RateUsNow));
            Make.Button("RateLater", menu.rateUsPanel.transform, menu, nameof(MainMenuManager.RateUsLater));

            menu.inAppCoin = OfferPanel("CoinOfferPanel", "Coin pack", root.transform, menu);
            menu.inAppBoost = OfferPanel("BoostOfferPanel", "Boost pack", root.transform, menu);
            menu.inAppPotions = OfferPanel("PotionOfferPanel", "Potion pack", root.transform, menu);

            menu.spinWheel = Wheel.Build(root.transform, menu);
            DailyRewardPanel(root.transform);
        }

        // The music and sound buttons; SoundSettings hooks their presses up itself.
        public static void AddSoundButtons(SoundSettings sound, Transform panel)
        {
            sound.MusicOnButton = Make.Button("MusicOn", panel, null, null);
            sound.MusicOffButton = Make.Button("MusicOff", panel, null, null);
            sound.SoundOnButton = Make.Button("SoundOn", panel, null, null);
            sound.SoundOffButton = Make.Button("SoundOff", panel, null, null);
        }

        static GameObject OfferPanel(string name, string offer, Transform parent, MainMenuManager menu)
        {
            GameObject panel = Make.Ui(name, parent, active: false);
            Make.Label(name + "Text", panel.transform, offer);
            Make.Button("Close" + name.Replace("Panel", ""), panel.transform, menu, nameof(MainMenuManager.CloseInAppPanel));
            return panel;
        }

        // Day n of week w gives coins, dynamite, boosts or potions by the week.
        static void DailyRewardPanel(Transform parent)
        {
            GameObject holder = Make.Obj("DailyReward", parent);
            DailyReward daily = holder.AddComponent<DailyReward>();
            daily.DailyRewardPnl = Make.Ui("DailyRewardPanel", holder.transform, active: false);
            Transform panel = daily.DailyRewardPnl.transform;
            daily.TimeLabel = Make.Label("TimeLabel", panel);
            daily.ClaimRewardText = Make.Label("ClaimRewardText", panel);
            daily.OldTimeText = Make.Label("OldTimeText", panel);
            daily.WeekDayButtons = new GameObject[7];
            ItemType.RewardType[] byWeek = { ItemType.RewardType.Coins, ItemType.RewardType.Dynamite, ItemType.RewardType.Presto, ItemType.RewardType.Reviver };
            for (int day = 1; day <= 7; day++)
            {
                Button button = Make.Button("Day" + day, panel, null, null, null, day * 100 - 400, 0);
                Animator highlight = button.gameObject.AddComponent<Animator>();
                highlight.enabled = false;
                Make.Label("DayLabel", button.transform, "Day " + day);
                Make.Ui("Highlight", button.transform);
                for (int week = 1; week <= 4; week++)
                {
                    ItemType item = Make.Img("Week" + week + "Reward", button.transform, active: false).gameObject.AddComponent<ItemType>();
                    item.rewardType = byWeek[week - 1];
                    item.GiveThisCount = item.rewardType == ItemType.RewardType.Coins ? 100 * day : 1 + day / 3;
                }
                daily.WeekDayButtons[day - 1] = button.gameObject;
            }
            daily.okButton = Make.Button("Claim", panel, daily, nameof(DailyReward.ClaimRewardButtonFnc)).gameObject;
        }
    }
}
