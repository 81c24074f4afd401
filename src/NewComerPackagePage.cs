/*
 * Shows a single-offer package page. Its buy button requests the product suffix gift through the
 * same bundle-prefixed SDK call 39 that the coin shop uses, and its coin button issues SDK call
 * 11. The page listens for COINS_CHANGE to redraw its coin label and for BUY_HOTSALE_COMPLETE to
 * close itself as if close had been pressed. Hide starts the hide animation and defers base.Hide
 * until it completes, but sends the level-page focus message at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

using Object = System.Object;
using DG.Tweening.Core;
using FruitGarden;

namespace PribeZa.UI
{
    public class NewComerPackagePage : GamePage
    {
        private RectTransform frame;
        Button btn_buy;
        Button btn_close;
        Button btn_coins;
        Text coinText;
        SDKManager m_SDKMgr;
        public NewComerPackagePage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) { }

        public override void Awake(GameObject go)
        {
            // BUY_HOTSALE_COMPLETE goes through OnCloseClick, so a completed purchase also raises
            // OnPageHide and plays the click sound.
            string[] m_MessageList = { "COINS_CHANGE", "BUY_HOTSALE_COMPLETE" };
            Controller.Instance.RegisterViewCommand(this, m_MessageList);

            btn_buy = transform.Find("Frame/Buttons/Button-buy").GetComponent<Button>();
            btn_close = transform.Find("Frame/Buttons/Button-close").GetComponent<Button>();
            btn_coins = transform.Find("Button-coin").GetComponent<Button>();
            btn_coins.onClick.AddListener(OnCoinsClick);
            coinText = btn_coins.transform.Find("Text").GetComponent<Text>();
            btn_buy.onClick.AddListener(OnBuyClick);
            btn_close.onClick.AddListener(OnCloseClick);
            m_SDKMgr = AppFacade.Instance.GetManager<SDKManager>("SDKManager");
        }
        public override void OnMessage(IMessage message)
        {
            switch (message.Name)
            {
                case "COINS_CHANGE":
                    Refresh();
                    break;
                case "BUY_HOTSALE_COMPLETE":
                    OnCloseClick();
                    break;
            }
        }
        public override void Active()
        {
            base.Active();
        }
        public override void Hide()
        {
            // base.Hide runs only when the animation completes, while the check below runs
            // immediately, so the level page can regain focus while this page is still animating
            // out.
            onHide(transform as RectTransform, () =>
            {
                base.Hide();
            });
            if (LevelManager.Instance.GameState == GameState.GAME_LEVEL_PAGE)
            {
                AppFacade.Instance.SendMessageCommand("GAME_LEVEL_PAGE_ONFOCUS", null);
            }
        }
        private void OnBuyClick()
        {
            GlobalDelegate.OnButtonClick();
            CallAndroid("gift");
        }
        private void OnCloseClick()
        {
            // OnPageHide is raised before Hide starts the hide animation.
            GlobalDelegate.OnPageHide(this);
            GlobalDelegate.OnButtonClick();
            Hide();
        }
        private void OnCoinsClick()
        {
            GlobalDelegate.OnButtonClick();
            AppFacade.Instance.GetManager<SDKManager>("SDKManager").CallSDK(11);
        }
        void CallAndroid(string type)
        {
            SDKData data = new SDKData();
            data.ID = 39;//iap ID
            string productID = type;
            // Follows the same prefix rule as the coin shop: a bundle identifier of a.b.app yields
            // a.b.gift, and without a dot the plain suffix gift is sent.
            int index = Application.bundleIdentifier.LastIndexOf(".");
            if(index != -1)
            {
                string body = Application.bundleIdentifier.Substring(0, index+1);
                productID = body + type;
            }
            data.stringValue = productID;
            MsgInfo msg = new MsgInfo(data.ID, data);
            m_SDKMgr.CallSDK(msg);
        }
        public override void Refresh()
        {
            base.Refresh();
            // The label is rebuilt from InitScript on every Refresh, including each one triggered
            // by COINS_CHANGE.
            coinText.text = InitScript.GetCoinsCount().ToString();
        }
    }
}
