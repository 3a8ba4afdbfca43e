/*
 * Links the local save to a game-center account during preload. It logs in through GameCenterProxy
 * and asks the server over WebSocketProxy whether that account already owns a save. It then adopts
 * the account id, keeps the local save, or asks the player to choose between local and server
 * progress. The steps are chained through callbacks held in static fields. Every branch ends by
 * invoking onFinishAction, except the choice dialog, which defers it until the player answers.
 * Once a check returns, ClassBackup is hooked to level loads so the save is uploaded from then on.
 */
using System;
using RalroRo.Helpers;
using UnityEngine;

public class TinyCloud : IPreloadSingleton
{
    /// <summary>
    /// Read from the first byte of the first argument of the server's reply to the id check.
    /// </summary>
    public enum CheckGCResponseCodeEnum
    {
        NoMatch,
        Match
    }

    /// <summary>
    /// Method id byte that starts the id check request.
    /// </summary>
    public const byte MethodIdCheckIfGCIDExists = 3;

    private static TinyCloud instance;

    public static TinyCloud Instance
    {
        get
        {
            if (instance == null)
                instance = new TinyCloud();
            return instance;
        }
    }

    /// <summary>
    /// Set on the first Login, so later calls skip the handshake and only invoke their callback.
    /// Passing force clears it.
    /// </summary>
    private static bool LoginTried;
    /// <summary>
    /// Shared by every step of the flow. Each Login call replaces it, so only the most recent
    /// caller is notified.
    /// </summary>
    private static System.Action onFinishAction;

    public static void Login(System.Action OnGCLoginFinish = null, bool force = false)
    {
        if(force)LoginTried = false;
        onFinishAction = OnGCLoginFinish;
        Debug.Log( " IsAuthenticated: " + GameCenterProxy.IsAuthenticated);

        if (LoginTried)
        {
            if(onFinishAction != null)
                onFinishAction();
            return;
        }
        LoginTried = true;
        Debug.Log("TinyData.HasSave: " + TinyData.HasSave());

        // With no local save, the first-time handler runs, and it deletes the old server id on
        // NoMatch. With a save, the returning-player handler compares timestamps before prompting.
        if (!TinyData.HasSave())
        {
            GameCenterProxy.OnLoggedIn = LoginAsFirst;
            GameCenterProxy.Login();
        }
        else
        {
            GameCenterProxy.OnLoggedIn = LoginAsN;
            GameCenterProxy.Login();
        }
    }

    /// <summary>
    /// A failed game-center login ends the flow and leaves the local save unchanged.
    /// </summary>
    private static void LoginAsN(bool isGCLoginSucceed)
    {
        Debug.Log("LoginAsN.isGCLoginSucceed: " + isGCLoginSucceed);
        if (!isGCLoginSucceed)
        {
            if(onFinishAction != null)
                onFinishAction();
            return;
        }
        CheckGCID(OnGCValidationNReceived);
    }

    private static void LoginAsFirst(bool isGCLoginSucceed)
    {
        Debug.Log("LoginAsFirst.isGCLoginSucceed: " + isGCLoginSucceed);
        if (!isGCLoginSucceed)
        {
            if(onFinishAction != null)
                onFinishAction();
            return;
        }
        CheckGCID(OnGCValidationReceived);
    }


    /// <summary>
    /// result is null when the reply was not multipart. On NoMatch the server holds nothing for
    /// this account, so the previous user id is deleted on the server and the game-center id is
    /// adopted. On Match the server save is decoded from the second argument and the player is
    /// asked which save to keep. Any other code just finishes.
    /// </summary>
    private static void OnGCValidationReceived(WSCallback result)
    {
        if (result == null)
        {
            if(onFinishAction != null) onFinishAction();
            return;
        }
        Debug.Log("OnGCValidationReceived: " + result.args[0].RawData[0]);
        GameManager.OnLevelLoadStarted += ClassBackup;
        switch (result.args[0].RawData[0])
        {
            case (byte)CheckGCResponseCodeEnum.NoMatch:
                Debug.Log("OnGCValidationReceived");
                TinyData.Instance.GCAutoSignIn = true;
                Debug.Log("OnGCValidationReceived old: " + TinyData.Instance.UserID);
                DeleteUserID(TinyData.Instance.UserID);
                TinyData.Instance.UserID = GameCenterProxy.UserID;
                Debug.Log("OnGCValidationReceived new: " + TinyData.Instance.UserID);
                TinyData.Instance.ConfigureLogin();
                if (onFinishAction != null) onFinishAction();
                return;
            case (byte) CheckGCResponseCodeEnum.Match:
                var tinyData = ConvertToTinyData(result.args[1].RawData);
                DisplayContentSelector(tinyData);
                return;
        }
        if (onFinishAction != null) onFinishAction();

    }

    /// <summary>
    /// Unlike the first-time path, NoMatch here adopts the game-center id without deleting the
    /// previous id.
    /// </summary>
    private static void OnGCValidationNReceived(WSCallback result)
    {
        if (result == null)
        {
            if(onFinishAction != null) onFinishAction();
            return;
        }
        Debug.Log("OnGCValidationNReceived: " + result.args[0].RawData[0]);
        GameManager.OnLevelLoadStarted += ClassBackup;
        switch (result.args[0].RawData[0])
        {
            case (byte)CheckGCResponseCodeEnum.NoMatch:
                Debug.LogError("OnGCValidationNReceived error!");
                TinyData.Instance.GCAutoSignIn = true;
                TinyData.Instance.UserID = GameCenterProxy.UserID;
                TinyData.Instance.ConfigureLogin();
                if (onFinishAction != null) onFinishAction();
                return;
            case (byte)CheckGCResponseCodeEnum.Match:
                var tinyData = ConvertToTinyData(result.args[1].RawData);
                Debug.Log("Own: " + TinyData.Instance.TimeStamp + " server: " + tinyData.TimeStamp);
                // Both timestamps are parsed as 64-bit integers. The prompt is skipped only when
                // the local save is at least as recent and has the same user id. For example,
                // local 500 against server 480 with equal ids keeps the local save silently; 480
                // against 500, or any id mismatch, shows the selector.
                if (Convert.ToInt64(TinyData.Instance.TimeStamp) >= Convert.ToInt64(tinyData.TimeStamp) && tinyData.UserID == TinyData.Instance.UserID)
                {
                    if(onFinishAction != null) onFinishAction();
                    return;
                }
                DisplayContentSelector(tinyData);
                return;
        }
        if(onFinishAction != null) onFinishAction();
    }

    private static TinyData ConvertToTinyData(byte[] rawTinyData)
    {
        return BasicSingleton<ProtobufSerializer>.Instance.DeserializeObject<TinyData>(rawTinyData);
    }
    
    private static string GetHeaderText { get { return LanguageManager.Get("server_google_title");; } }

    /// <summary>
    /// Reuses the purchase dialog as a two-way choice, with its close and buy buttons hidden.
    /// Cancel keeps the local save and forces it to disk. Yes recaches the instance and stores the
    /// server save instead. Both adopt the game-center id, and both delete the previous id on the
    /// server only when it differs from the server save's id. Both then invoke onFinishAction, so
    /// preload waits for the player's answer.
    /// </summary>
    private static void DisplayContentSelector(TinyData tinyData)
    {
        PurchaseGUI.Instance.Initialize();
        PurchaseGUI.Instance.CanClose = true;
        PurchaseGUI.Instance.CloseVisible = false;
        PurchaseGUI.Instance.BuyVisible = false;
        PurchaseGUI.AlwaysActive = true;
        PurchaseGUI.Instance.SetHeaderText(GetHeaderText);
        PurchaseGUI.Instance.SetCancelText(LanguageManager.Get("no"));
        PurchaseGUI.Instance.SetDescription(LanguageManager.GetFormat("server_confirmation_rewrite", GameCenterProxy.UserName, tinyData.LastSeenSettingName, tinyData.LastLevel));
        PurchaseGUI.Instance.CancelAction = () =>
        {
            TinyData.Instance.GCAutoSignIn = true;
            if(tinyData.UserID != TinyData.Instance.UserID)
                DeleteUserID(TinyData.Instance.UserID);
            TinyData.Instance.UserID = GameCenterProxy.UserID;
            TinyData.Instance.ConfigureLogin();
            TinyData.Save(true);
            if (onFinishAction != null) onFinishAction();
        };
        PurchaseGUI.Instance.YesAction = () =>
        {
            TinyData.Instance.GCAutoSignIn = true;
            Debug.Log("Server version choosed. Check if its id matches: " + TinyData.Instance.UserID + " " + tinyData.UserID);
            if(tinyData.UserID != TinyData.Instance.UserID)
                DeleteUserID(TinyData.Instance.UserID);
            TinyData.Instance.UserID = GameCenterProxy.UserID;
            TinyData.Instance.ConfigureLogin();
            TinyData.RecacheInstance();
            StorageManager.Set(tinyData, forceSave: true);
            if (onFinishAction != null) onFinishAction();
        };
        PurchaseGUI.Instance.Draw();
    }

    private static string GetFormattedDataSelectorString(TinyData tinyData)
    {
        // TimeStamp is read as a count of DateTime ticks in UTC.
        var time = new DateTime(Convert.ToInt64(tinyData.TimeStamp), DateTimeKind.Utc);
        return string.Concat(tinyData.LastSeenSettingName, " ", tinyData.LastLevel, Environment.NewLine, time.ToString());
    }


    private static System.Action<WSCallback> OnCheckGCFinish;

    /// <summary>
    /// Only one check can be pending, because the handler lives in a static field and a second call
    /// replaces it. The request carries the method id followed by the encoded game-center id.
    /// </summary>
    private static void CheckGCID(System.Action<WSCallback> onFinish)
    {
        OnCheckGCFinish = onFinish;
        WebSocketProxy.Send(CheckGCIDCallback, new byte[] { MethodIdCheckIfGCIDExists },
            WebSocketProxy.Encode(GameCenterProxy.UserID)
            );
    }

    private static void CheckGCIDCallback(WSCallback result)
    {
        // Only a multipart reply carries a response code and a payload. Anything else is passed on
        // as null, so the handlers take their no-result branch.
        if (result.code == WSResponseCodeEnum.Multipart)
        {
            if (OnCheckGCFinish != null) OnCheckGCFinish(result);
        }
        else
        {
            Debug.Log("valami error");
            OnCheckGCFinish(null);
        }
    }

    public const byte MethodIDDeleteUserID = 2;

    /// <summary>
    /// Asks the server to drop a user id. The reply goes to an empty handler, so the outcome is not
    /// checked.
    /// </summary>
    private static void DeleteUserID(string userID)
    {
        WebSocketProxy.Send(Callback, new byte[] { MethodIDDeleteUserID }, WebSocketProxy.Encode(userID));
    }

    private static void Callback(WSCallback cb)
    { }

    /// <summary>
    /// Stamps the save with the current time and uploads its serialized bytes with the serializer
    /// version and type name. Only when the server answers OK does it record that time as the cloud
    /// timestamp and write the captured instance to local storage. The upload and the recorded
    /// stamp use the same TimeToSave value.
    /// </summary>
    public static void ClassBackup()
    {

        var TimeToSave = DateHelper.GetTimeStamp();
        TinyData.Instance.SetTimeStamp(TimeToSave);
        var saveObject = TinyData.Instance;
        var serializer = StorageManager.GetSerializerForType(typeof(TinyData));
        WebSocketProxy.SendClassBackup(callback =>
        {
            if (callback.code == WSResponseCodeEnum.OK)
            {
                ((ISyncableObject)saveObject).SetCloudTimeStamp(TimeToSave);
                serializer.Save(typeof(TinyData), saveObject, StorageManager.GetFileName(typeof(TinyData)));
            }
        }, TinyData.Instance.UserID, serializer.VersionNumber, saveObject.GetType().Name, serializer.SerializeObject(saveObject), TimeToSave);
    }

    public void Preload()
    {
    }

    /// <summary>
    /// Passes the preload completion callback into Login, so preload finishes when the sync flow
    /// reaches onFinishAction.
    /// </summary>
    public void AsyncPreload(Action onfinish)
    {
        Login(onfinish);
    }

    public string Name { get { return "Syncing"; } }
}
