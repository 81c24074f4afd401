namespace FruitGarden
{
    public class SDKData
    {
        public int ID;
        public int intValue;
        public string stringValue;
    }

    public class MsgInfo
    {
        public int ID;
        public SDKData data;

        public MsgInfo(int id, SDKData data)
        {
            ID = id;
            this.data = data;
        }
    }

    /// <summary>
    /// Passes requests to the phone's SDK and grants what a purchase (39) bought.
    /// </summary>
    public class SDKManager
    {
        public void CallSDK(int id)
        {
            CallSDK(new MsgInfo(id, null));
        }

        public void CallSDK(MsgInfo msg)
        {
            SDKData data = msg.data ?? new SDKData();
            if (PlatformSDK.Call(msg.ID, data.intValue, data.stringValue) && msg.ID == 39)
            {
                // The key follows the product ID's last dot: coinN adds N coins, gift is the starter gift.
                string key = data.stringValue.Substring(data.stringValue.LastIndexOf('.') + 1);
                if (key == "gift")
                {
                    AppFacade.Instance.SendMessageCommand("BUY_HOTSALE_COMPLETE", null);
                }
                else if (key.StartsWith("coin"))
                {
                    InitScript.AddCoins(int.Parse(key.Substring(4)));
                }
            }
        }
    }
}
