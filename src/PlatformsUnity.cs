/*
 * Bridges the game to an Android activity. Outgoing requests for SDK start-up, login, logout, user
 * info and payment go through CallAndroidFunction, which calls a named Java method on the current
 * Unity activity and does nothing on other platforms. Results come back through the public on...
 * methods, which each take one string and write it into public fields such as loginDidSuccessful,
 * loginMsg, paymentStateCode and txtMessage. Awake stores the component in the static Instance,
 * and a successful login or a game exit hands control to TitleManager.
 */
using System;
using UnityEngine;

public class PlatformsUnity : MonoBehaviour
{
    private const string SDK_JAVA_CLASS = "cn.uc.gamesdk.unity3d.UCGameSdk";
    public static PlatformsUnity Instance;
    public static PlayerStat[] players;
    public string gameNickName = string.Empty;
    public string login_id = string.Empty;
    public int result = -1;
    public string txtNumber = string.Empty;
    public string txtMessage = string.Empty;
    public string userName = string.Empty;
    public string game_user_id = string.Empty;
    public string login_passwd = string.Empty;
    public bool loginDidSuccessful = false;
    public string mID = string.Empty;
    public string token = string.Empty;
    public string authCode = string.Empty;
    public string loginMsg = string.Empty;
    public int loginResult = -1;
    public bool logoutDidSuccessful = false;
    public string logoutMsg = string.Empty;
    public string payFailString;
    public string orderNumer;
    public string uID = string.Empty;
    public string nicename = string.Empty;
    public string sessionId = string.Empty;
    public string ticketId = string.Empty;
    public string loginSid = string.Empty;
    public string openid = string.Empty;
    public string accessToken;
    public string pay_token = string.Empty;
    public string pf = string.Empty;
    public string pfkey = string.Empty;
    public string access_token = string.Empty;
    public string qihooUserId;
    public string TokenUrl = string.Empty;
    public string SessionID = string.Empty;
    public string notifyPaymentUrl;
    public string paymentStateCode;

    private void Awake()
    {
        Instance = this;
    }
    private void Start()
    {

    }

    /// <summary>
    /// Through array covariance the string array itself becomes the params object[] array, so the
    /// Java method receives six separate String arguments in this order rather than one array.
    /// </summary>
    public void DownjoyInitSDK()
    {
        string appKey = "YOUR_APP_KEY";
        string appID = "YOUR_APP_ID";
        string cpID = "YOUR_CP_ID";
        string channelID = "YOUR_CHANNEL_ID";
        string isBillPay = "1";
        string orientation = "7";
        CallAndroidFunction("onInitSDK", new string[]{appKey, appID, cpID, channelID, isBillPay, orientation});
    }

    /// <summary>
    /// -1000 matches none of the codes IsPaymentStateCode accepts, so it reports false until a
    /// payment callback writes a new code.
    /// </summary>
    public void ResetPaymentStateCode()
    {
        this.paymentStateCode = "-1000";
    }

    /// <summary>
    /// Accepts 0, set by onPaymentSuccess, -1, set by every failure, cancel, close and request
    /// callback, and 99. It therefore only tells that a result arrived; read paymentStateCode to
    /// tell success from failure. In the editor it forces -1 first and so always returns true
    /// there.
    /// </summary>
    public bool IsPaymentStateCode()
    {
        if (Application.isEditor)
        {
            this.paymentStateCode = "-1";
        }

        if (this.paymentStateCode == "0" || this.paymentStateCode == "-1" || this.paymentStateCode == "99")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses args[0] as the order number, args[1] plus one as the ware id and args[3] as the price:
    /// ("A1", "4", x, "600") sends ware 5 at price 600. Fewer than four arguments throws
    /// IndexOutOfRangeException, and non-numeric text throws FormatException.
    /// </summary>
    public void CheckOut(params object[] args)
    {
        this.SendJavaPaymentMsgAPPCHINA(args[0].ToString(), Convert.ToInt32(args[1].ToString()) + 1, Convert.ToInt32(args[3].ToString()));
    }

    public void SendJavaLoginMsgUC(bool enableGameAccount, string gameAccountTitle)
    {
        this.CallAndroidFunction("onSendLogin", enableGameAccount, gameAccountTitle);
    }

    public void SendJavaLoginMsgWDJ()
    {
        this.CallAndroidFunction("onLogin");
    }

    public void SendJavaLoginMsgTENCENT()
    {
        this.CallAndroidFunction("onLogin", "all");
    }

    public void SendJavaLoginMsg()
    {
        this.CallAndroidFunction("onSendLogin");
    }

    /// <summary>
    /// Leaves a marker built from txtNumber in txtMessage before asking Java to log out.
    /// </summary>
    private void SendJavaLogoutMsg()
    {
        this.txtMessage = this.txtNumber + "SendJavaLogoutMsg";
        this.CallAndroidFunction("onSendLogout");
    }

    /// <summary>
    /// Deserialises a JSON array with JsonFx into an array of T, matching JSON keys to public
    /// members such as the fields of PlayerStat.
    /// </summary>
    public static T[] JsonToClasses<T>(string json) where T : class
    {
        return JsonFx.Json.JsonReader.Deserialize<T[]>(json);
    }

    /// <summary>
    /// Parses userName-NAME-userId-SID-ticket-TICKET, assuming the first key opens the message. For
    /// userName-bob-userId-42-ticket-xyz, the name runs from 9 to the -userId- at 12, giving bob.
    /// The sid starts at 9+8+3=20 and ends at -ticket- at 22, giving 42, and the ticket is the last
    /// 33-30=3 characters, xyz. A missing key makes IndexOf return -1, and Substring then throws on
    /// the negative length.
    /// </summary>
    public void onLoginSuccess(string msg)
    {
        // The flag is set before parsing, so it stays true even if parsing throws.
        this.loginDidSuccessful = true;
        this.loginResult = -1;
        string userNameKey = "userName-";
        string uidKey = "-userId-";
        string ticketKey = "-ticket-";
        int userNameIndex = userNameKey.Length;
        int userNameLength = msg.IndexOf(uidKey) - userNameIndex;
        this.userName = msg.Substring(userNameIndex, userNameLength);
        int sidLength = msg.IndexOf(ticketKey) - userNameKey.Length - uidKey.Length - userNameLength;
        int startIndex = userNameKey.Length + uidKey.Length + userNameLength;
        this.loginSid = msg.Substring(startIndex, sidLength);
        int ticketIdIndex = userNameKey.Length + uidKey.Length + this.userName.Length + this.loginSid.Length + ticketKey.Length;
        int ticketIdLength = msg.Length - userNameKey.Length - uidKey.Length - this.userName.Length - this.loginSid.Length - ticketKey.Length;
        this.ticketId = msg.Substring(ticketIdIndex, ticketIdLength);
        // The game's own login starts only after the name, sid and ticket are stored.
        TitleManager.Instance().StartPlatformsLogin();
    }

    public void onPaymentSuccess(string msg)
    {
        this.paymentStateCode = "0";
        this.txtMessage = msg;
    }

    public void SendJavaPaymentMsgAPPCHINA(string exorderno, int waresid, int price)
    {
        string uid = string.Empty;
        int buyNum = 1;
        string feeCode = waresid.ToString();
        // Sends an empty uid, a quantity of one and the ware id again as a string fee code; the
        // boxed ints arrive as Java int arguments in this order.
        this.CallAndroidFunction("onSendPay", uid, waresid, buyNum, exorderno, price, feeCode);
    }

    public void onLoginFail(string msg)
    {
        // Failure, cancel and error all record the same way and leave loginResult unchanged.
        this.loginDidSuccessful = false;
        this.loginMsg = msg;
    }

    public void onLoginCancel(string msg)
    {
        this.loginDidSuccessful = false;
        this.loginMsg = msg;
    }

    public void onEnterShop(string msg)
    {
        this.txtMessage = msg;
    }

    public void onExitShop(string msg)
    {
        this.txtMessage = msg;
    }

    public void onLoginError(string msg)
    {
        this.loginDidSuccessful = false;
        this.loginMsg = msg;
    }

    public void onLogoutError(string msg)
    {
        this.logoutDidSuccessful = false;
        this.logoutMsg = msg;
    }

    public void onLogoutSuccess(string msg)
    {
        this.logoutDidSuccessful = true;
        this.logoutMsg = msg;
    }

    public void onPaymentError(string msg)
    {
        this.paymentStateCode = "-1";
        this.txtMessage = msg;
    }

    public void onPaymentFail(string msg)
    {
        this.paymentStateCode = "-1";
        this.txtMessage = msg;
    }

    public void onPaymentCancel(string msg)
    {
        this.paymentStateCode = "-1";
        this.txtMessage = msg;
    }

    private void SendJavaGetUserInfoMsg()
    {
        this.CallAndroidFunction("onGetUserInfo");
    }

    public void onPaymentFailed(string msg)
    {
        this.paymentStateCode = "-1";
        this.txtMessage = msg;
    }

    public void onPaymentCanceled(string msg)
    {
        this.paymentStateCode = "-1";
        this.txtMessage = msg;
    }

    public void onPaymentClosed(string msg)
    {
        this.paymentStateCode = "-1";
        this.txtMessage = msg;
    }

    public void onPaymentRequest(string msg)
    {
        this.paymentStateCode = "-1";
        this.txtMessage = msg;
    }

    /// <summary>
    /// Reads the static currentActivity of UnityPlayer and calls the named method with each element
    /// of args as a separate Java argument; the using blocks release both Java references after
    /// every call. Off Android it returns at once, so in the editor every outgoing request is
    /// skipped.
    /// </summary>
    private void CallAndroidFunction(string strFunctionName, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call(strFunctionName, args);
            }
        }
    }

    public void onTyGameExit(string msg)
    {
        txtMessage = msg;
        //游戏退出方法
        TitleManager.Instance()._ND91QuitCallBack();
    }
}
/// <summary>
/// Its public field names are what JsonFx matches against JSON keys when
/// JsonToClasses&lt;PlayerStat&gt; fills it; the static players array holds this type.
/// </summary>
public class PlayerStat
{
    public string auth_time = string.Empty;
    public string ret = string.Empty;
    public string pay_token = string.Empty;
    public string pf = string.Empty;
    public string sendinstall = string.Empty;
    public string page_type = string.Empty;
    public string openid = string.Empty;
    public string expires_in = string.Empty;
    public string pfkey = string.Empty;
    public string access_token = string.Empty;
}
