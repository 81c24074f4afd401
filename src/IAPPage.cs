/*
 * Runs the coin shop. On Awake it caches the close button, the six buy buttons and the coin label,
 * gives each buy button its own product suffix, and subscribes to COINS_CHANGE so the label is
 * redrawn from InitScript's coin count. A buy click turns the suffix into a full product ID using
 * the app's bundle identifier and sends it to SDKManager as an SDK call with ID 39. Closing plays
 * the hide animation and then hides the page. Hiding tells the level page to take focus again when
 * that page is the current game state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = System.Object;
using DG.Tweening.Core;
using FruitGarden;

namespace PribeZa.UI
{
    public class IAPPage : GamePage
    {
        private Image[] targets;
        private RectTransform frame;
        private Image frameImage;

        private SDKManager m_SDKMgr;

        public IAPPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) { }

        Button btn_close;
        Button btn_99;
        Button btn_499;
        Button btn_999;
        Button btn_1999;
        Button btn_4999;
        Button btn_9999;
        Text coinText;

        public override void Awake(GameObject go)
        {
            // COINS_CHANGE is the only subscription, so OnMessage ignores every other message
            // name.
            string[] m_MessageList = { "COINS_CHANGE" };
            Controller.Instance.RegisterViewCommand(this, m_MessageList);
            m_SDKMgr = AppFacade.Instance.GetManager<SDKManager>("SDKManager");

            frame = transform.Find("Frame") as RectTransform;
            btn_close = transform.Find("Frame/Buttons/Button-close").GetComponent<Button>();
            btn_99 = transform.Find("Frame/Buttons/Button-buy0.99").GetComponent<Button>();
            btn_499 = transform.Find("Frame/Buttons/Button-buy4.99").GetComponent<Button>();
            btn_999 = transform.Find("Frame/Buttons/Button-buy9.99").GetComponent<Button>();
            btn_1999 = transform.Find("Frame/Buttons/Button-buy19.99").GetComponent<Button>();
            btn_4999 = transform.Find("Frame/Buttons/Button-buy49.99").GetComponent<Button>();
            btn_9999 = transform.Find("Frame/Buttons/Button-buy99.99").GetComponent<Button>();
            // Unlike the buttons, the coin label is not under Frame; it sits directly under the
            // page root.
            coinText = transform.Find("Button-coin/Text").GetComponent<Text>();
            btn_close.onClick.AddListener(OnCloseClick);
            btn_99.onClick.AddListener(On99Click);
            btn_499.onClick.AddListener(On499Click);
            btn_999.onClick.AddListener(On999Click);
            btn_1999.onClick.AddListener(On1999Click);
            btn_4999.onClick.AddListener(On4999Click);
            btn_9999.onClick.AddListener(On9999Click);
        }
        public override void OnMessage(IMessage message)
        {
            switch (message.Name)
            {
                case "COINS_CHANGE":
                    Refresh();
                    break;
            }
        }

        private Vector3 originalFrame;
        public override void Active()
        {
            base.Active();
        }

        public override void Refresh()
        {
            base.Refresh();
            // The count is read fresh on every call, so each COINS_CHANGE just resyncs the label
            // with InitScript.
            coinText.text = InitScript.GetCoinsCount().ToString();
        }

        void OnRateClick()
        {
            AppFacade.Instance.GetManager<SDKManager>("SDKManager").CallSDK(37);
            InitScript.SetFirstShowRate();
            this.Hide();
        }

        void OnLaterClick()
        {
            InitScript.SetFirstShowRate();
            this.Hide();
        }

        private void OnCloseClick()
        {
            // Hide runs in onHide's completion callback, so the page stays up while its closing
            // animation plays.
            onHide(transform as RectTransform, () =>
            {
                Hide();
            });
        }

        private void On99Click()
        {
            // Each buy handler passes only the product suffix; CallAndroid adds the package prefix
            // and sends the request.
            CallAndroid("coin100");
            GlobalDelegate.OnButtonClick();
        }
        private void On499Click()
        {
            CallAndroid("coin525");
            GlobalDelegate.OnButtonClick();
        }
        private void On999Click()
        {
            CallAndroid("coin1100");
            GlobalDelegate.OnButtonClick();
        }
        private void On1999Click()
        {
            CallAndroid("coin2300");
            GlobalDelegate.OnButtonClick();
        }
        private void On4999Click()
        {
            CallAndroid("coin6000");
            GlobalDelegate.OnButtonClick();
        }
        private void On9999Click()
        {
            CallAndroid("coin12500");
            GlobalDelegate.OnButtonClick();
        }

        void CallAndroid(string type)
        {
            SDKData data = new SDKData();
            data.ID = 39;//iap ID
            string productID = type;
            // Example: a bundle identifier of a.b.app gives index 3, body a.b., and productID
            // a.b.coin100. With no dot, the bare suffix is sent unchanged.
            int index = Application.bundleIdentifier.LastIndexOf(".");
            if (index != -1)
            {
                string body = Application.bundleIdentifier.Substring(0, index + 1);
                productID = body + type;
            }
            data.stringValue = productID;
            MsgInfo msg = new MsgInfo(data.ID, data);
            m_SDKMgr.CallSDK(msg);
        }

        public override void Hide()
        {
            base.Hide();

            // The focus message is sent only when the level page is the current state, and only
            // after base.Hide has run.
            if (LevelManager.Instance.GameState == GameState.GAME_LEVEL_PAGE)
            {
                AppFacade.Instance.SendMessageCommand("GAME_LEVEL_PAGE_ONFOCUS", null);
            }
        }
    }
}
