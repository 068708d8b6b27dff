/*
 * Shows the unlock-all purchase screen, built from two panels in one prefab: a year-of-birth gate
 * and the shop. The gate appears only when the view is opened with isCheckAge, and a year that
 * passes IsAdultYear swaps it for the shop. A Buy or Restore that returns true removes the floor's
 * lock mask and closes the view through the controller.
 */
using System;
using Game.Const;
using Game.Core;
using Game.Main.Controller;
using Game.Manager;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.View
{
    /// <summary>
    /// "Unlock all" behind a year-of-birth gate: only an adult's year goes on to Buy and Restore.
    /// </summary>
    public class PurchaseView : BaseView
    {
        private const int ADULT_AGE = 18;

        private SceneController clr;
        private bool isCheckAge;
        private Transform gate;
        private Transform shop;
        private InputField yearInput;

        public PurchaseView(SceneController clr, bool isCheckAge) : base("prefabs/ui/scene/purchaseview", Singleton<UIManager>.Instance.uiLayer)
        {
            viewName = "PurchaseView";
            this.clr = clr;
            this.isCheckAge = isCheckAge;
        }

        private static bool IsAdultYear(string text, int curYear)
        {
            int year;
            // Only years are compared: with current year Y, a year of Y-18 passes all year and
            // Y-17 fails. Non-numbers and years up to 1900 fail.
            return int.TryParse(text, out year) && year > 1900 && curYear - year >= ADULT_AGE;
        }

        protected override void OnLoaded()
        {
            gate = GetChild("Gate");
            shop = GetChild("Shop");
            SetText("Gate/Title", TextConst.TEXT_3);
            SetText("Gate/Tip", TextConst.TEXT_4);
            SetText("Shop/Title", TextConst.TEXT_5);
            SetText("Shop/Areas", TextConst.TEXT_6);
            SetText("Shop/BtnBuy/Text", TextConst.TEXT_2);
            SetText("Shop/BtnRestore/Text", TextConst.TEXT_1);
            yearInput = GetChild("Gate/Year").GetComponent<InputField>();
            // Exactly one of the two panels is visible from the start.
            gate.gameObject.SetActive(isCheckAge);
            shop.gameObject.SetActive(!isCheckAge);

            AddClick("Gate/BtnOK", delegate
            {
                // A failing year does nothing: the gate stays up and no message is shown.
                if (IsAdultYear(yearInput.text, DateTime.Now.Year))
                {
                    gate.gameObject.SetActive(false);
                    shop.gameObject.SetActive(true);
                }
            });
            AddClick("Shop/BtnBuy", delegate { OnPurchaseResult(Singleton<PurchasingManager>.Instance.Buy()); });
            AddClick("Shop/BtnRestore", delegate { OnPurchaseResult(Singleton<PurchasingManager>.Instance.Restore()); });
            AddClick("BtnClose", delegate { clr.OCPurchaseView(false, false); });
        }

        private void OnPurchaseResult(bool isUnlock)
        {
            // A false result leaves the view open and the lock mask as it is.
            if (isUnlock)
            {
                clr.SetLockMaskActive(false);
                clr.OCPurchaseView(false, false);
            }
        }

        private void SetText(string path, string text)
        {
            GetChild(path).GetComponent<Text>().text = text;
        }

        private void AddClick(string path, UnityEngine.Events.UnityAction<BaseEventData> action)
        {
            // UIEventSystem.Get adds the trigger component if it is missing. Every button click
            // plays the button sound before running its own action.
            UIEventSystem.Get(GetChild(path).gameObject).AddEventListener(EventTriggerType.PointerClick, delegate (BaseEventData evt)
            {
                Singleton<AudioManager>.Instance.PlaySound("sound_btn_1");
                action(evt);
            });
        }
    }
}
