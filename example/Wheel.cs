// The bonus wheel of the main menu: eight slices round a wheel that a Rigidbody2D turns, a pointer
// above it whose trigger names the slice under it, the reward window and the spin timer.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Creates the wheel screen inactive under parent. It adds a Rigidbody2D-driven wheel with
    /// eight reward slices and a trigger pointer above it. It then wires every view, sprite and
    /// button into WheelSpinScript and returns the screen object.
    /// </summary>
    static class Wheel
    {
        /// <summary>
        /// Distance of each slice centre from the wheel centre; the pointer is placed 0.4 beyond
        /// it.
        /// </summary>
        const float Radius = 2.5f;

        public static GameObject Build(Transform parent, MainMenuManager menu)
        {
            GameObject screen = Make.Ui("SpinWheelScreen", parent, active: false);
            GameObject wheelObject = Make.Obj("Wheel", screen.transform);
            wheelObject.AddComponent<Rigidbody2D>();
            Make.Obj("WheelEffect", wheelObject.transform).AddComponent<Animator>();

            // rewards and counts pair by index, so slice i gives counts[i] of rewards[i]; for
            // example, Slice8 gives 2 Dynamite. Both arrays must hold eight entries to match the
            // loop.
            ItemType.RewardType[] rewards = { ItemType.RewardType.Coins, ItemType.RewardType.Dynamite, ItemType.RewardType.Coins, ItemType.RewardType.Presto, ItemType.RewardType.Coins, ItemType.RewardType.Reviver, ItemType.RewardType.Coins, ItemType.RewardType.Dynamite };
            int[] counts = { 100, 1, 200, 1, 300, 1, 500, 2 };
            GameObject[] slices = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                // Slice1 sits at 90 degrees (top) and each next slice steps 45 degrees clockwise;
                // i = 2 gives 0 degrees, placing Slice3 at (2.5, 0).
                float angle = (90f - 45f * i) * Mathf.Deg2Rad;
                GameObject slice = Make.Obj("Slice" + (i + 1), wheelObject.transform, Radius * (float)System.Math.Cos(angle), Radius * (float)System.Math.Sin(angle));
                slice.AddComponent<SpriteRenderer>().enabled = false;
                // Neighbouring centres are about 1.91 apart (2 × 2.5 × sin 22.5°), so two
                // 0.9-radius circles leave a small gap between slices.
                slice.AddComponent<CircleCollider2D>().radius = 0.9f;
                ItemType item = slice.AddComponent<ItemType>();
                item.rewardType = rewards[i];
                item.GiveThisCount = counts[i];
                // The icon sprite is looked up by the enum name plus "Icon", e.g. "CoinsIcon".
                Make.Obj("Prize" + (i + 1), slice.transform).AddComponent<SpriteRenderer>().sprite = Make.Sprite(rewards[i] + "Icon");
                slices[i] = slice;
            }

            // The pointer sits at (0, 2.9), above Slice1 at (0, 2.5). Its 0.2 tip reaches into
            // that slice's 0.9 collider, since 0.4 < 1.1.
            GameObject pointer = Make.Obj("Pointer", screen.transform, 0, Radius + 0.4f);
            pointer.AddComponent<Rigidbody2D>();
            CircleCollider2D tip = pointer.AddComponent<CircleCollider2D>();
            tip.radius = 0.2f;
            // As a trigger, the tip reports the slice under it without physically pushing the
            // wheel.
            tip.isTrigger = true;
            pointer.AddComponent<WheelPointer>();

            WheelSpinScript wheel = wheelObject.AddComponent<WheelSpinScript>();
            wheel.sliceArray = slices;
            wheel.animTarget = Make.Ui("PrizeTarget", screen.transform, -6, 4).transform;
            wheel.coinScore = Make.Label("WheelCoins", screen.transform);
            wheel.prestoCount = Make.Label("WheelBoosts", screen.transform);
            wheel.reviverCount = Make.Label("WheelPotions", screen.transform);
            wheel.rewardPanelTxt = Make.Label("RewardPanelText", screen.transform);
            wheel.claimTxt = Make.Label("ClaimText", screen.transform);
            wheel.countDownTxt = Make.Label("CountDown", screen.transform);
            wheel.rewardText = Make.Label("RewardText", screen.transform);
            wheel.rewardWindow = Make.Img("RewardWindow", screen.transform);
            wheel.rewardIcon = Make.Img("RewardIcon", screen.transform);
            wheel.noRewardPanel = Make.Sprite("NoRewardPanel");
            wheel.yesRewardPanel = Make.Sprite("RewardPanel");
            wheel.networkIssue = Make.Sprite("NetworkIssuePanel");
            wheel.disableBtn = Make.Button("SpinBlocker", screen.transform, null, null, active: false);
            Button spin = Make.Button("Spin", screen.transform, wheel, nameof(WheelSpinScript.Spin));
            Button back = Make.Button("WheelBack", screen.transform, menu, nameof(MainMenuManager.BackSpinWheel));
            // Both the Spin and back buttons are handed to the wheel script together.
            wheel.buttonsToDisable = new[] { spin, back };

            // The timer lives on the menu itself, so a new start checks the time passed.
            SpinRewardHandler timer = menu.gameObject.AddComponent<SpinRewardHandler>();
            // The timer label starts hidden, and the timer is given the Spin button and a
            // 10-minute period.
            timer.TimerText = Make.Label("WheelTimer", screen.transform, active: false);
            timer.ClickButton = spin;
            timer.Minutes = 10;
            return screen;
        }
    }
}
