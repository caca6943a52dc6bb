/*
 * Wraps a Java-side SDK for a Unity game behind a lazily created singleton. On Android each
 * request goes through Util.TryCallStaticJavaMethod to static methods of a Java bridge class, and
 * on Windows several requests are simulated from appConfig test settings. Initialize must run
 * first: it makes sure a persistent GSDKProxy object exists, pulls app settings over JNI, then
 * applies appConfig key=value lines over them. Async requests store the caller's callback in a
 * field, or in a dictionary keyed by order id for order checks, then start the Java work. Results
 * come back later through the OnJava* and OnResult* methods, which the simulated paths reach
 * through GSDKProxy; some clear the stored callback after one use and others keep it for repeated
 * results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using SimpleJSON;
using JalmeVan.Account.AccountLaw;
using JalmeVan.Account.Login;
using JalmeVan.Account.RestorePass;
using JalmeVan.MainUpgrade;
using JalmeVan.Pay;
using JalmeVan.Pay.CheckOrder;
using JalmeVan.Account.WXLogin;
using JalmeVan.Account.WXShare;
using JalmeVan.Account.DaldemexLogin;

namespace JalmeVan
{
	// 尽可能和java中GSDK类的公开接口保持一致
	public class GSDK
	{
		/// <summary>
		/// Holds the shared instance; the Instance getter creates it on first access, so every use
		/// of Instance after that returns the same object.
		/// </summary>
		private static GSDK instance;

		public static GSDK Instance
		{
			get
			{
				if (instance == null) instance = new GSDK();
				return instance;
			}
		}

		// 提供从appConfig.txt中获取的信息
		private string packageVersionName;
		private string packageVersionCodeStr;
		private string gSDKPlatformIDStr;
		private string gSDKPlatformName;
		private string gSDKChannelIDStr;
		private string gSDKChannelName;
		private string gSDKPayCallbackURL;
		private string packageName; // 不支持修改
		private string gameName;
		private string gSDKGameIDStr; // 不支持修改
		private string gSDKAuthKey;
		private string gSDKPayKey;
		private string gSDKAccountProviderName;
		private string gSDKChannelRecord;
		/// <summary>
		/// These flags, the exchange fields, the account provider name and the channel ID are set
		/// only by the Android JNI calls in Initialize. appConfig has no keys for them, so on other
		/// platforms they keep their defaults of false, 0 or null.
		/// </summary>
		private bool isInternalNetworkPlatform;
		private bool supportPlatformAccount;
        private bool IsPayTwoConfirmation;
        private bool IsOpenCheckOrder;
		private bool guiAvailableLogin;
		private bool guiAvailableRegist;
		private bool guiAvailableChangePass;
		private bool guiAvailableRestorePass;
		private bool guiAvailableChangeAccount;
		/// <summary>
		/// GetExchangePrice divides by this rate, and GetExchangeRate returns it unchanged.
		/// </summary>
		private float exchangeRate;
		private string exchangeName;

		// 缓存的参数
		private Action<LoginResultInfo> loginCallback;
		/// <summary>
		/// Each field holds the callback from the latest start call of its kind. Starting a second
		/// request of the same kind before the first answers replaces the first caller's callback,
		/// and that callback is then never called.
		/// </summary>
		private Action<WXLoginResultInfo> wxloginCallback;
		private Action<AccountlawResultInfo> accountLawCallback;
		private Action<DaldemexLoginResultInfo> youguloginCallback;
		private Action<RestorePassResultInfo> restorePassCallback;
		private Action<MainUpgradeResultInfo> mainUpgradeCallback;
		private Action<string> changePassCallback;
		private Action<PayResultInfo> payCallback;
		private Action<AuthPermissionResultInfo> AuthCallBack;
		private Action<int> AuthCallBackInt;
		private Action<string> ReturnCheckOrderCallBack;
		private Action<int> UpdateAgeCallBack;
        private Action<bool> platformExitGameCallBack;
        private Action<bool> authCheckCallBack;
        private Action<bool> StartSaveDataCallBack;
        private Action<bool,string> StartLoadDataCallBack;
        private Action<bool> ReportRoleInfoCallBack;

        // 在编辑器访问不到特殊配置时使用的数据，提供默认值
        private string TestPlatformUID; // 测试时默认的platformUID
		private int TestLoginStatus; // 测试时模拟的返回状态 1: 成功 3: 失败 4: 取消
		private bool TestHasMainUpgrade = false; // 测试时返回大版本更新状态(0: 有更新  3: 没有更新)
        /// <summary>
        /// Filled only by the Windows StartPayAsync simulation and read only by the Windows
        /// StartCheckOrderAsync simulation; nothing removes entries, so ids last for the whole
        /// session.
        /// </summary>
        private List<string> fakeOrders = new List<string>();
        /// <summary>
        /// Keyed by order id so that several order checks can wait at the same time; each entry is
        /// removed once its callback has run.
        /// </summary>
        private Dictionary<string, Action<CheckOrderResultInfo>> checkOrderCallbackList = new Dictionary<string, Action<CheckOrderResultInfo>>();

        /** 从Java端及StreamingAssets/appConfig.txt中解析相关参数的值 */
        public void Initialize(string customCfgJsonStr = null)
		{
			// Reuses a scene object named GSDKProxy if one exists, otherwise creates it, and keeps
			// it across scene loads. The Windows simulations later look up this component with
			// FindObjectOfType, so Initialize has to run before them.
			GameObject proxyGO = GameObject.Find("GSDKProxy");
			if (proxyGO == null)
				proxyGO = new GameObject("GSDKProxy");
			UnityEngine.Object.DontDestroyOnLoad(proxyGO);
			// The component is added only when missing, so calling Initialize again does not stack
			// a second GSDKProxy.
			GSDKProxy goproxy = proxyGO.GetComponent<GSDKProxy> ();
			if (null == goproxy)
				goproxy = proxyGO.AddComponent<GSDKProxy> ();

            if (Application.platform == RuntimePlatform.Android)
            {
                // Each JNI call here returns an object array whose first item is the success flag
                // and whose second is the value. On failure the field keeps its previous value and
                // only an error is logged, so the later calls still run.
                object[] ret = Util.TryCallStaticJavaMethod<string>("com.dordano.gsdk.GSDKJNI", "GetGSDKAppInfoJson");
                if (!((bool)ret[0])) {
                    UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GetGSDKAppInfoJson不成功");
                } else {
                    var jsonStr = ret[1].ToString();
                    // All of the string settings arrive in one JSON object. If parsing fails,
                    // every field below stays unset, but the separate flag calls after this block
                    // still run.
                    JSONNode json = SimpleJSON.JSONNode.Parse(jsonStr);
                    if (json == null) {
                        UnityEngine.Debug.LogError("GSDK初始化失败：解析Json时出错 "+jsonStr);
                    } else {
                        packageVersionName = json["Package_VersionName"];
                        packageVersionCodeStr = json["Package_VersionCode"];
                        gSDKPlatformIDStr = json["GSDK_PlatformID"];
                        gSDKPlatformName = json["GSDK_PlatformName"];
                        gSDKPayCallbackURL = json["GSDK_PayCallbackURL"];
                        packageName = json["GSDK_PackageName"];
                        gameName = json["GSDK_GameName"];
                        gSDKGameIDStr = json["GSDK_GameID"];
                        gSDKAuthKey = json["GSDK_AuthKey"];
                        gSDKPayKey = json["GSDK_PayKey"];
                        // Channel ID, and channel name with record, sit in their own try blocks.
                        // An exception there only logs and leaves those fields unset, without
                        // skipping the rest of Initialize.
                        try {
                            gSDKChannelIDStr = json["GSDK_Channel_ID"];
                        } catch (Exception) {
                            UnityEngine.Debug.LogError("GSDK_Channel_ID 获取失败");
                        }
                          
                        try {
                                     gSDKChannelName = json["GSDK_ChannelName"];
                                     gSDKChannelRecord = json["GSDK_ChannelRecord"];
								} catch (Exception) {
                            UnityEngine.Debug.LogError("GSDKChannelName 获取失败");
							}

                    }
                }

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "IsInternalNetworkPlatform");
                if ((bool)ret[0]) isInternalNetworkPlatform = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用IsInternalNetworkPlatform不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "GetIsPayTwoConfirmation");
                if ((bool)ret[0]) IsPayTwoConfirmation = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败：JNI调用GetIsPayTwoConfirmation不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "GetIsOpenCheckOrder");
                if ((bool)ret[0]) IsOpenCheckOrder = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败：JNI调用GetIsOpenCheckOrder不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "SupportPlatformAccount");
                if ((bool)ret[0]) supportPlatformAccount = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用SupportPlatformAccount不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "GuiAvailableLogin");
                if ((bool)ret[0]) guiAvailableLogin = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GuiAvailableLogin不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "GuiAvailableRegist");
                if ((bool)ret[0]) guiAvailableRegist = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GuiAvailableRegist不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "GuiAvailableChangePass");
                if ((bool)ret[0]) guiAvailableChangePass = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GuiAvailableChangePasst不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "GuiAvailableRestorePass");
                if ((bool)ret[0]) guiAvailableRestorePass = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GuiAvailableRestorePass不成功");

                ret = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "GuiAvailableChangeAccount");
                if ((bool)ret[0]) guiAvailableChangeAccount = (bool)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GuiAvailableChangeAccount不成功");

                // Read as a float; a failed call leaves the rate at its previous value, which is 0
                // on the first run.
                ret = Util.TryCallStaticJavaMethod<float>("com.dordano.gsdk.GSDKJNI", "GetExchangeRate");
                if ((bool)ret[0]) exchangeRate = (float)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GetExchangeRate不成功");

                ret = Util.TryCallStaticJavaMethod<string>("com.dordano.gsdk.GSDKJNI", "GetExchangeName");
                if ((bool)ret[0]) exchangeName = (string)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GetExchangeName不成功");

                // This is the only source of the account provider name that GetAccountProviderName
                // returns.
                ret = Util.TryCallStaticJavaMethod<string>("com.dordano.gsdk.GSDKJNI", "GetAccountProviderName");
                if ((bool)ret[0]) gSDKAccountProviderName = (string)ret[1];
                else UnityEngine.Debug.LogError("GSDK初始化失败: JNI调用GetAccountProviderName不成功");
            }

            // 解析自定义配置文件，以覆盖默认值
            if (string.IsNullOrEmpty(customCfgJsonStr)) {
                // The file under StreamingAssets is read only when no text was passed in, so a
                // caller-supplied string replaces the file entirely rather than merging with it.
                string cfgFile = Application.streamingAssetsPath + "/appConfig.txt";
                if (File.Exists(cfgFile))
                    customCfgJsonStr = File.ReadAllText(cfgFile);
            }
			if (!string.IsNullOrEmpty(customCfgJsonStr)) {
                // The text is parsed as plain key=value lines, one per line. The Trim on each line
                // also removes the trailing carriage return left by Windows line endings.
                var lines = customCfgJsonStr.Split('\n');
                foreach (var line in lines) {
                    // All spaces are removed, even inside values: GSDK_GameName = "My Game"
                    // becomes GSDK_GameName="MyGame", which gives key GSDK_GameName and, once the
                    // surrounding quotes are trimmed, value MyGame.
                    var lineStr = line.Trim().Replace(" ", "");
                    var sepIndex = lineStr.IndexOf('=');
                    // Comment lines and lines without '=' are skipped. Only the first '=' splits a
                    // line, so a=b=c gives key a and value b=c.
                    if (lineStr.StartsWith("//") || sepIndex == -1)
                        continue;

                    var key = lineStr.Substring(0, sepIndex);
                    var value = lineStr.Substring(sepIndex + 1, lineStr.Length-sepIndex-1).Trim(new char[] { '\"' });
                    // Keys are compared case-sensitively. A matching key overwrites the value that
                    // came from JNI and logs the old and new values; an unknown key is only
                    // logged.
                    if (key == "Package_VersionName") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 Package_VersionName <旧> <新> {0} {1}", packageVersionName, value));
                        packageVersionName = value;
                    }
                    else if (key == "Package_VersionCode") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 Package_VersionCode <旧> <新> {0} {1}", packageVersionCodeStr, value));
                        packageVersionCodeStr = value;
                    }
                    else if (key == "GSDK_PlatformID") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 GSDK_PlatformID <旧> <新> {0} {1}", gSDKPlatformIDStr, value));
                        gSDKPlatformIDStr = value;
                    }
                    else if (key == "GSDK_PlatformName") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 GSDK_PlatformName <旧> <新> {0} {1}", gSDKPlatformName, value));
                        gSDKPlatformName = value;
                    }
                    else if (key == "GSDK_PayCallbackURL") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 GSDK_PayCallbackURL <旧> <新> {0} {1}", gSDKPayCallbackURL, value));
                        gSDKPayCallbackURL = value;
                    }
                    else if (key == "GSDK_PackageName") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 GSDK_PackageName <旧> <新> {0} {1}", packageName, value));
                        packageName = value;
                    }
                    else if (key == "GSDK_GameName") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 GSDK_GameName <旧> <新> {0} {1}", gameName, value));
                        gameName = value;
                    }
                    else if (key == "GSDK_GameID") {
                        Debug.Log(string.Format("appConfig覆盖了GSDK提供的值 GSDK_GameID <旧> <新> {0} {1}", gSDKGameIDStr, value));
                        gSDKGameIDStr = value;
                    }
                    else if (key == "GSDK_AuthKey") {
                        // For the auth and pay keys the log carries only the key name, not the old
                        // or new value.
                        Debug.Log("appConfig覆盖了GSDK提供的值 GSDK_AuthKey");
                        gSDKAuthKey = value;
                    }
                    else if (key == "GSDK_PayKey") {
                        Debug.Log("appConfig覆盖了GSDK提供的值 GSDK_PayKey");
                        gSDKPayKey = value;
                    }
                    else if (key == "TestPlatformUID") {
                        Debug.Log(string.Format("appConfig使用TestPlatformUID {0}", value));
                        TestPlatformUID = value;
                    }
                    else if (key == "TestLoginStatus") {
                        Debug.Log(string.Format("appConfig使用TestLoginStatus {0}", value));
                        // int.Parse throws on a non-numeric value, which ends Initialize and skips
                        // the remaining lines. bool.Parse below does the same for anything other
                        // than true or false in any letter case.
                        TestLoginStatus = int.Parse(value);
                    }
                    else if (key == "TestHasMainUpgrade") {
                        Debug.Log(string.Format("appConfig使用TestHasMainUpgrade {0}", value));
                        TestHasMainUpgrade = bool.Parse(value);
                    }else if (key == "GSDK_ChannelName") {
                        Debug.Log(string.Format("appConfig使用GSDKChannelName {0}", value));
                        // Assigns through the GSDKChannelName property, which writes the same
                        // backing field that the Android JSON sets.
                        GSDKChannelName = value;
                        
                    }
                    else
                        Debug.Log("不支持的配置项: "+lineStr);
                }
			}
		}
		
		// 退出游戏(一定要在退出游戏前调用，否则渠道可能会统计时长功能就不正常了)
        public void OnAppExiting()
        {
            Debug.Log("JNI Call: GSDKJNI:OnAppExiting");
            // There is no platform check, and the success flag of the call is not read.
            Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "OnAppExiting");
        }

		// 设置服务器ID
		public void SetServerID(long id)
		{
			Debug.Log("JNI Call: GSDKJNI:SetServerID");
			// The long ID is passed straight through to Java, with no check of its value here.
			Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "SetServerID", id);
		}

        // 设置角色ID: com.dordano.gsdk.SetCharacterID 
        // <para-string> CharacterID
        public void SetCharacterIDStr(string id) {
			Debug.Log("JNI Call: GSDKJNI:SetCharacterID");
			Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "SetCharacterID", id);
        }

        /*
          提供给游戏的获取当前平台是否是渠道的接口
        */
        public bool IsInternalNetworkPlatform()
		{
			// Returns the value cached by Initialize; no JNI call happens here, so it reads false
			// before Initialize has run and on platforms other than Android.
			return isInternalNetworkPlatform;
		}

         public bool GetIsPayTwoConfirmation()
        {
            return IsPayTwoConfirmation;
        }
        public bool GetIsOpenCheckOrder()
        {
            return IsOpenCheckOrder;
        }
        
        // SupportPlatformAccount       
        // <return bool>
        public bool SupportPlatformAccount()
		{
			return supportPlatformAccount;
		}

        // StartLoginWithGUI
        // <async return>: LoginResult
        // Notes: callback is on the Unity main thread
        // WinLocalDebug: simulated from config file
        public void StartLoginAsnyc(Action<LoginResultInfo> callback)
		{
			// The callback is stored before anything starts, so a result delivered synchronously,
			// as on the Windows path below, still finds it.
			loginCallback = callback;
			Debug.Log("JNI Call: GSDKJNI:StartLoginWithGUI");

            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartLoginWithGUI");
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsEditor)
            {
                GSDKProxy gSDKProxy = UnityEngine.Object.FindObjectOfType<GSDKProxy>();
                UnityEngine.Debug.Log("A");
                // With TestLoginStatus 1 and TestPlatformUID u1 this builds
                // {"Status":1,"AccountInfo": "{\"UID\":\"u1\"}"}, where AccountInfo is a string
                // holding nested JSON. If those test keys are unset, the status is 0 and the UID
                // is empty.
                var json = "{\"Status\":" + TestLoginStatus.ToString() + ",\"AccountInfo\": \"{\\\"UID\\\":\\\"" + TestPlatformUID + "\\\"}\"}";
                UnityEngine.Debug.Log(json);
                // The result is passed to the proxy as text, in the same form the Java side sends,
                // so it goes through the proxy's normal result handling.
                gSDKProxy.OnJavaLoginResult(json);
           }
		}

        public void StartWXShareWithGUI(WXShareInfo info)
        {
            Debug.Log("JNI Call: GSDKJNI:StartWXShareWithGUI");

            // Only Android sends the share request; on any other platform the call does nothing
            // and no result is reported.
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartWXShareWithGUI", info.ToJsonStr());
            }
        }

        internal void OnJavaLoginResult(LoginResultInfo loginResultInfo)
		{
			if (loginCallback != null)
			{
				// The callback is cleared before it runs, so each registration fires once and a
				// login started from inside the callback keeps its new callback.
				var callback = loginCallback;
				loginCallback = null;
				callback(loginResultInfo);
			}
		}
        
        /// <summary>
        /// Uses the same one-shot pattern as OnJavaLoginResult, clearing the field before the
        /// callback runs.
        /// </summary>
        internal void OnJavaWXLoginResult(WXLoginResultInfo wxloginResultInfo)
        {
			if (wxloginCallback != null)
			{
				var callback = wxloginCallback;
				wxloginCallback = null;
				callback(wxloginResultInfo);
			}
		}

        internal void OnJavaDaldemexLoginResult(DaldemexLoginResultInfo youguloginResultInfo)
        {
			if (youguloginCallback != null)
			{
				var callback = youguloginCallback;
				youguloginCallback = null;
				callback(youguloginResultInfo);
			}
		}

        // StartRestorePassWithGUI
        // <async return>: RestorePassResult
        public void StartRestorePassAsync(Action<RestorePassResultInfo> callback)
		{
			restorePassCallback = callback;
			Debug.Log("JNI Call: GSDKJNI:StartRestorePassWithGUI");

            // The Windows branch starts nothing, so off Android the stored callback waits until a
            // later call replaces it.
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartRestorePassWithGUI");
            }else if (Application.platform == RuntimePlatform.WindowsEditor || 
                Application.platform == RuntimePlatform.WindowsPlayer){

            }
		}

		internal void OnJavaRestorePassResult(RestorePassResultInfo restorePassResultInfo)
		{
			if (restorePassCallback != null)
			{
				// Unlike the login handlers, this handler runs the callback first and clears the
				// field afterwards; the change-pass, main-upgrade and pay handlers follow the same
				// order.
				restorePassCallback(restorePassResultInfo);
				restorePassCallback = null;
			}
		}

        // GuiAvailableLogin        <return bool>
        public bool GuiAvailableLogin()
		{
			return guiAvailableLogin;
		}

        // GuiAvailableRegist       <return bool>
        public bool GuiAvailableRegist()
		{
			return guiAvailableRegist;
		}

        // GuiAvailableChangePass    <return bool>
        public bool GuiAvailableChangePass()
		{
			return guiAvailableChangePass;
		}

        // GuiAvailableRestorePass    <return bool>
        public bool GuiAvailableRestorePass()
		{
			return guiAvailableRestorePass;
		}

        // GuiAvailableChangeAccount     <return bool>
        public bool GuiAvailableChangeAccount()
		{
			return guiAvailableChangeAccount;
		}

        // GetAccountProviderName     <return string>
        public string GetAccountProviderName()
		{
			return gSDKAccountProviderName;
		}

        // StartChangePassWithGUI       <async return> <string>(return json format data)
        // return format:  {"Status":1,"UID"/"PhoneNumber":"1232312"}
        public void StartChangePassAsync(Action<string> callback)
		{
			changePassCallback = callback;
			Debug.Log("JNI Call: GSDKJNI:StartChangePassWithGUI");
			// Called on every platform; there is no simulated result off Android.
			Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartChangePassWithGUI");
		}

		internal void OnJavaChangePassResult(string changePassInfo)
		{
			if (changePassCallback != null)
			{
				changePassCallback(changePassInfo);
				changePassCallback = null;
			}
		}

        // StartMainVerUpgrade      <argsJsonStr> JSON 或其他nullstr
        //                          <async return> MainUpgradeResult
        public void StartMainUpgradeAsync(string customJsonStr, Action<MainUpgradeResultInfo> callback)
		{
			mainUpgradeCallback = callback;
			if (Application.platform == RuntimePlatform.Android)
			{
				// An empty argument is sent as {}, so on this path the Java side receives a JSON
				// object.
				if (string.IsNullOrEmpty(customJsonStr))
					customJsonStr = "{}";
				Debug.Log("JNI Call: GSDK:doMainUpgrade <jsonStr> " + customJsonStr);
				Util.TryCallStaticJavaMethod("com/dordano/gsdk/GSDKJNI", "StartMainVerUpgrade", customJsonStr);
			}
			else if (Util.IsPlatformWindows())
			{
                UnityEngine.Debug.Log("大版本更新测试: appConfig中的TestHasUpgrade可配置");
                var status = TestHasMainUpgrade ? EMainUpgradeResultStatus.Succeed : EMainUpgradeResultStatus.NoNewVersion; // 状态码: 0存在大版本更新 3: 没有更新
                var json = "{\"Status\":" + ((int)status).ToString() + "}";
                UnityEngine.Debug.Log(json);
                // The simulated status is passed as {"Status":N} text, with N the integer value of
                // the chosen enum member, and goes through the proxy's main-upgrade handler.
                GSDKProxy gSDKProxy = UnityEngine.Object.FindObjectOfType<GSDKProxy>();
                gSDKProxy.OnJavaMainUpgradeResult(json);
            }
			else
			{
				Debug.LogError("unity runtime platform not supported:" + Application.platform.ToString());
			}
		}

		internal void OnJavaMainUpgradeResult(MainUpgradeResultInfo mainUpgradeResultInfo)
		{
			if (mainUpgradeCallback != null)
			{
				mainUpgradeCallback(mainUpgradeResultInfo);
				mainUpgradeCallback = null;
			}
		}

        /*
        目前引入了“货币”的概念，用利益币的任意整数倍来计费，目前没有小数部分。
        GetExchangeName获取货币名称
        GetExchangeRate获取利益币和货币的汇率
        */
        // <return string> Currency

        public string GetExchangeName()
		{
			// A null or empty name, as on any run where the JNI call did not set it, falls back to
			// Currency.
			if (string.IsNullOrEmpty(exchangeName))
				return "Currency";
			return exchangeName;
		}

        // <return float> 
        public float GetExchangeRate()
		{
			return exchangeRate;
		}

        // <return float> 金额按汇率换算后的价格
        public float GetExchangePrice(float money)
		{
			// Divides the amount by the cached rate: with a rate of 10, money 50 gives 5.
			return money / exchangeRate;
		}

		// StartPayWithGUI
		// <async return> PayResult
		public void StartPayAsync(PayInfo payInfo, Action<PayResultInfo> callback)
		{
			// The pay callback is replaced here even if an earlier payment has not answered yet.
			payCallback = callback;
			Debug.Log("JNI Call: GSDK:StartPayAsync <argsJsonStr> " + payInfo.ToJsonStr());
			if (Application.platform == RuntimePlatform.Android)
			{
				Util.TryCallStaticJavaMethod("com/dordano/gsdk/GSDKJNI", "StartPayWithGUI", payInfo.ToJsonStr(), "{}");
			}
			else if (Util.IsPlatformWindows())
			{
                UnityEngine.Debug.Log("本地支付测试: 此订单已标记为已支付。单机/弱联网游戏请继续下一步StartCheckOrderAsync，强联网游戏请提供服务器测试接口并处理测试回调");
                // Random.Range with int arguments excludes its upper bound, so the fake id runs
                // from 1 to 99999998. An id that already exists is not added to fakeOrders a
                // second time.
                var orderIDStr = UnityEngine.Random.Range(1, 99999999).ToString();
                if (!fakeOrders.Contains(orderIDStr))
                    fakeOrders.Add(orderIDStr);
                // The order id is written unquoted, so the JSON carries it as a number and not as
                // a string.
                var json = "{\"Status\":0,\"OrderIDStr\":" + orderIDStr + ",\"ErrorMsg\": \"\"}";
                UnityEngine.Debug.Log(json);
                GSDKProxy gSDKProxy = UnityEngine.Object.FindObjectOfType<GSDKProxy>();
                // The simulation feeds the proxy three events in this order: the order id for the
                // check-order listener, an age update of 100, and finally the pay result.
                gSDKProxy.OnJavaReturnCheckOrder(orderIDStr);
                gSDKProxy.OnJavaUpdateAge("100");
                gSDKProxy.OnJavaPayResult(json);
            }
			else
			{
				Debug.LogError("unity runtime platform not supported:" + Application.platform.ToString());
			}
		}
		
		// StartCheckOrder
		// <async return> CheckOrderResult
		public void StartCheckOrderAsync(string orderIDStr, Action<CheckOrderResultInfo> callback)
		{
			// A second check for the same order id replaces the callback of the earlier check
			// before either is answered.
			checkOrderCallbackList[orderIDStr] = callback;
			if (Application.platform == RuntimePlatform.Android)
			{
				Util.TryCallStaticJavaMethod("com/dordano/gsdk/GSDKJNI", "StartCheckOrder", orderIDStr);
			}
			else if (Util.IsPlatformWindows())
			{
                UnityEngine.Debug.Log("本地支付测试: 通过StartPayAsnyc下的订单都被认为已支付");
                var status = ECheckOrderResultStatus.OrderNotExist;
				// On Windows an order counts as paid only if StartPayAsync created it during this
				// session. fakeOrders is never emptied, so checking the same order again still
				// reports Paid.
				if (fakeOrders.Contains(orderIDStr))
                    status = ECheckOrderResultStatus.Paid;                
                CheckOrderResultInfo info = new CheckOrderResultInfo();
                info.Status = status;
                info.ErrorMsg = "";
                info.Order = orderIDStr;
                Action<CheckOrderResultInfo> CallBack = null;
                // The callback is removed once it has run, so a later result for the same id finds
                // no entry and is only logged.
                if (checkOrderCallbackList.TryGetValue(orderIDStr, out CallBack))
                {
                    if (CallBack != null)
                    {
                        CallBack(info);
                        checkOrderCallbackList.Remove(orderIDStr);
                        UnityEngine.Debug.Log("checkOrderCallbackList find by orderIDStr:"+orderIDStr);
                        return;
                    }
                }
               UnityEngine.Debug.Log("checkOrderCallbackList no find by orderIDStr:" + orderIDStr);
            }
			else
			{
				Debug.LogError("unity runtime platform not supported:" + Application.platform.ToString());
			}
		}

		// ShowPrivateLaw		无可参考返回值的异步 直接调用游戏接口
		public void ShowPrivateLaw()
		{
			// Only Android opens the view; elsewhere the call does nothing and nothing reports
			// back, which also holds for ShowAgreement.
			if (Application.platform == RuntimePlatform.Android)
			{
				Util.TryCallStaticJavaMethod("com/dordano/gsdk/GSDKJNI", "ShowPrivateLaw");
			}
		}
		
		// ShowAgreement
		public void ShowAgreement()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				Util.TryCallStaticJavaMethod("com/dordano/gsdk/GSDKJNI", "ShowAgreement");
			}
		}

		internal void OnJavaCheckOrderResult(CheckOrderResultInfo checkOrderResultInfo)
		{
		    Action<CheckOrderResultInfo> CallBack = null;
            // The result is routed by its Order field to the matching entry. If the stored
            // callback for that id is null, the entry stays in the dictionary and only the
            // not-found message is logged.
            string orderIDStr = checkOrderResultInfo.Order;
			if (checkOrderCallbackList.TryGetValue(orderIDStr, out CallBack))
            {
                if (CallBack != null)
                {
                    CallBack(checkOrderResultInfo);
                    checkOrderCallbackList.Remove(orderIDStr);
                    UnityEngine.Debug.Log("checkOrderCallbackList find by orderIDStr:" + orderIDStr);
                    return;
                }
            }
            UnityEngine.Debug.Log("checkOrderCallbackList no find by orderIDStr:" + orderIDStr);
		}

		internal void OnJavaPayResult(PayResultInfo payResultInfo)
		{
			if (payCallback != null)
			{
				payCallback(payResultInfo);
				payCallback = null;
			}
		}

        public string PackageVersionName {
            get { return packageVersionName; }
            set { packageVersionName = value; }
        }

        // <return string> Version code versionCode in AndroidManifest.xml
        public string PackageVersionCodeStr {
            get { return packageVersionCodeStr; }
            set { packageVersionCodeStr = value; }
        }

        //  <return string> Platform Type
        public string GSDKPlatformIDStr {
            get { return gSDKPlatformIDStr; }
            set { gSDKPlatformIDStr = value; }
        }

        // <return string> Platform Name <orign> AppConfig
        public string GSDKPlatformName {
            get { return gSDKPlatformName; }
            set { gSDKPlatformName = value; }
        }
		
		public string GSDKChannelIDStr {
            get { return gSDKChannelIDStr; }
            set { gSDKChannelIDStr = value; }
        }

        // <return string> Channel Name <orign> AppConfig
        public string GSDKChannelName {
            get { return gSDKChannelName; }
            set { gSDKChannelName = value; }
        }
		

        // <return string> Channel record
        public string GSDKChannelRecord {
            get { return gSDKChannelRecord; }
            set { gSDKChannelRecord = value; }
        }
    


        //  <return bool>
        public bool IsCreateQrPng(string url, int widthPix, int heightPix,string pathName,string fileName)
        {
           
            UnityEngine.Debug.Log("IsCreateQrPng call start");
            // This makes the JNI call on every platform; when the call itself fails, the method
            // returns false.
            object[] retObj = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "CreateQrPng",url, widthPix, heightPix,pathName,fileName);
            // A failed JNI call gives false; otherwise Java's answer decides the result.
            if ((bool)retObj[0])
            {
                return (bool)retObj[1];
            }
            else
            {
                return false;
            }
        }

        // <return string> <orign> AppConfig
        public string GSDKPayCallbackURL {
            get { return gSDKPayCallbackURL; }
            set { gSDKPayCallbackURL = value; }
        }

        // <return string> Package Name(see AndroidManifest.xml)
        // not support to change
        public string GSDKPackageName {
            get { return packageName; }
            set { packageName = value; }
        }

        // <return string> Game Name <orign> AppConfig
        public string GSDKGameName {
            get { return gameName; }
            set { gameName = value; }
        }

        // <return long> Game ID <orign> AppConfig
        public long GSDKGameID {
            // Parses the stored string on each read, so "1001" gives 1001. A null or non-numeric
            // ID makes long.Parse throw, and the setter stores the number's decimal text.
            get { return long.Parse(gSDKGameIDStr); }
            set { gSDKGameIDStr = value.ToString(); }
        }

        // <return string> Game ID <orign> AppConfig
        public string GSDKGameIDStr {
            get { return gSDKGameIDStr; }
            set { gSDKGameIDStr = value; }
        }

        // <return string> <orign> AppConfig
        public string GSDKAuthKey {
            get { return gSDKAuthKey; }
            set { gSDKAuthKey = value; }
        }

        // <return string> <orign> AppConfig
        public string GSDKPayKey {
            get { return gSDKPayKey; }
            set { gSDKPayKey = value; }
        }

         public string GetYiJieUserID()
        {
            // When the JNI call fails this returns the four-letter text null, not a null
            // reference; GetPayUseId below returns an empty string in that case.
            object[] retObj = Util.TryCallStaticJavaMethod<string>("com.dordano.gsdk.GSDKJNI", "GetYiJieUseId");
            if ((bool)retObj[0])
            {
                return (string)retObj[1];                
            }
            else
            {                
                return "null";
            }
        }

        public void StartRestartApp()
        {
            UnityEngine.Debug.Log("Gsdk TryCallStaticJavaMethod StartRestartApp");
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartRestartApp", null);
            }
        }
        public void StartDaldemexLoginWithGUI(DaldemexLoginInfo info, Action<DaldemexLoginResultInfo> Callback)
        {
            // The callback is stored before the platform check, so on platforms other than Android
            // and Windows it stays pending with no request sent.
            youguloginCallback = Callback;            
            UnityEngine.Debug.Log("Gsdk TryCallStaticJavaMethod StartDaldemexLoginWithGUI");
          if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartDaldemexLoginWithGUI", info.ToJsonStr());
            }
           else if (Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsEditor)
           {
                GSDKProxy gSDKProxy = UnityEngine.Object.FindObjectOfType<GSDKProxy>();
                // Built like the login simulation from the same test keys, with LoginType 1 added
                // to the result.
                var json = "{\"Status\":" + TestLoginStatus.ToString() + ",\"LoginType\":1,\"AccountInfo\": \"{\\\"UID\\\":\\\"" + TestPlatformUID + "\\\"}\"}";
                UnityEngine.Debug.Log(json);
                gSDKProxy.OnJavaDaldemexLoginResult(json);   
                              
           }
        }

        public void StartAccountlawWithGUI(Action<AccountlawResultInfo> Callback)
        {
            accountLawCallback = Callback;
           
            UnityEngine.Debug.Log("Gsdk TryCallStaticJavaMethod StartAccountlawWithGUI");
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartAccountlawWithGUI");
            }
            else{
            	// Off Android the callback is invoked at once with Failed, directly rather than
            	// through OnJavaAccountlawResult, and the field keeps holding it afterwards.
            	AccountlawResultInfo infodata = new AccountlawResultInfo();
            	infodata.Status=EAccountResultStatus.Failed;
            	Callback(infodata);
            }
        }

        public void StartWXLoginWithGUI(WXLoginInfo info, Action<WXLoginResultInfo> Callback)
        {
            // Off Android nothing is sent, so this callback waits until a later call replaces it.
            wxloginCallback = Callback;

            UnityEngine.Debug.Log("Gsdk TryCallStaticJavaMethod StartWXLoginWithGUI");
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartWXLoginWithGUI", info.ToJsonStr());
            }
        }
        public bool ChangeWXLoginUUID()
        {
            UnityEngine.Debug.Log("Gsdk TryCallStaticJavaMethod ChangeWXLoginWithGUI");
            bool isSuccess = false;
            if (Application.platform == RuntimePlatform.Android)
            {
                // Only the JNI success flag decides the result, and whatever the Java method
                // returns is not read; off Android the answer is false.
                object[] retObj = Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "ChangeWXLoginAccountUUID");
                if ((bool)retObj[0])
                {
                    isSuccess = true;
                }
                else
                {
                    isSuccess = false;
                }
            }

            return isSuccess;
        }

        public void SetReturnCheckOrder(Action<string> Callback)
        {
            // Registers a standing listener: OnJavaReturnCheckOrder calls it for every event it
            // receives and never clears it.
            ReturnCheckOrderCallBack = Callback;
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "SetReturnCheckOrder");
            }

        }

        public void OnJavaReturnCheckOrder(string checkorder)
        {
            if (ReturnCheckOrderCallBack != null)
            {
                ReturnCheckOrderCallBack(checkorder);
            }
        }

        public void SetUpdateAge(Action<int> Callback)
        {
            UpdateAgeCallBack = Callback;
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "SetUpdateAge");
            }

        }

        public void OnJavaUpdateAge(string result)
        {
            if (UpdateAgeCallBack != null)
            {
                // The age arrives as text and is parsed here; a non-numeric value makes int.Parse
                // throw before the callback runs.
                UpdateAgeCallBack(int.Parse(result));
            }
        }


        public string GetPayUseId()
        {
            object[] retObj = Util.TryCallStaticJavaMethod<string>("com.dordano.gsdk.GSDKJNI", "GetPayUseId");
            if ((bool)retObj[0])
            {
                return (string)retObj[1];
            }
            else
            {
                return "";
            }
        }

        // StartAuthPermission
        // <async return> AuthPermissionResult
        public void StartAuthPermissionGUI(string propId ,string productType, Action<AuthPermissionResultInfo> callback)
        {
            AuthCallBack = callback;
            Debug.Log("JNI Call: GSDK:StartAuthPermissionGUI propId: " + propId + " productType:" + productType);
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com/dordano/gsdk/GSDKJNI", "StartAuthPermissionGUI", propId,productType);
            }
            else if (Util.IsPlatformWindows())
            {
                UnityEngine.Debug.Log("本地鉴权测试: 返回未支付");
                // The simulation reports status 1, with the prop ID written unquoted into the
                // JSON.
                var json = "{\"Status\":1,\"PropID\":"+propId+",\"InternalErrorStr\": \"\"}";
                UnityEngine.Debug.Log(json);
                GSDKProxy gSDKProxy = UnityEngine.Object.FindObjectOfType<GSDKProxy>();
                gSDKProxy.OnJavaReturnAuthPermission(json);
            }
            else
            {
                Debug.LogError("unity runtime platform not supported:" + Application.platform.ToString());
            }
        }

        internal void OnJavaAuthResult(AuthPermissionResultInfo authPermissionResultInfo)
        {
            // The callback is kept after use, so every later auth result reaches the same callback
            // until a new call replaces it.
            if (AuthCallBack != null)
            {
                AuthCallBack(authPermissionResultInfo);
            }
        }

        public void StartCheckMonthAuth(Action<int> callback)
        {
            AuthCallBackInt = callback;
            Debug.Log("JNI Call: GSDK:StartAuthPermissionGUI2");
            if (Application.platform == RuntimePlatform.Android)
            {
                Util.TryCallStaticJavaMethod("com/dordano/gsdk/GSDKJNI", "StartAuthPermissionGUI2", null);
            }
            else if (Util.IsPlatformWindows())
            {
                UnityEngine.Debug.Log("本地鉴权测试: 返回未支付");               
                GSDKProxy gSDKProxy = UnityEngine.Object.FindObjectOfType<GSDKProxy>();
                // The simulated monthly check passes the code 3 as text to the proxy.
                gSDKProxy.OnJavaReturnAuthInt("3");
            }
            else
            {
                Debug.LogError("unity runtime platform not supported:" + Application.platform.ToString());
            }
        }

        internal void OnJavaAuthIntResult(int code)
        {
            if (AuthCallBackInt != null)
            {
                AuthCallBackInt(code);
            }
        }

        /// ///监测接口
        // getPlatformExitGame
        // <return bool> True or false
        public bool hasPlatformExitGame()
        {
            // Off Android, or when the JNI call fails, the answer is false.
            if (Application.platform == RuntimePlatform.Android)
            {
                object[] retObj = Util.TryCallStaticJavaMethod<bool>("com.dordano.gsdk.GSDKJNI", "hasPlatformExitGame");
                if ((bool)retObj[0])
                {
                    return (bool)retObj[1];
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void platformExitGame(Action<bool> callback)
        {
            platformExitGameCallBack = callback;
            // There is no platform check here, and the success flag of the call is not read.
            Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "platformExitGame");
        }

        public void OnResultplatformExitGame(bool b)
        {
            // One-shot: the callback is cleared after the first result it receives.
            if(platformExitGameCallBack!=null)
            {
                platformExitGameCallBack(b);
                platformExitGameCallBack = null;
            }
        }

        public void startAuthCheck(Action<bool> callback)
        {
           authCheckCallBack = callback;
           // startAuthCheck stores its callback and calls Java the same way, with no platform
           // check.
           Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartCheckAuth");
           
        }

        public void OnResultAuth(bool b)
        {
            if (authCheckCallBack != null)
            {
               authCheckCallBack(b);
               authCheckCallBack = null;
            }
        }




        public void StartSaveData(int Type,string GameData,System.Action<bool> handler)
        {
			StartSaveDataCallBack = handler;
            if (Application.platform == RuntimePlatform.Android)
            {
                // The data type and the text are passed to Java as they are. Off Android nothing
                // is sent and the handler is never called, although it stays stored.
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartSaveData",Type,GameData);
               
            }
            else {
                UnityEngine.Debug.Log("不支持的运行环境");
            }
        }

        internal void OnJavaSaveDataResult(bool b)
        {
            if(StartSaveDataCallBack!=null)
            {
                // The handler is not cleared here, so later save results also reach it.
                StartSaveDataCallBack(b);
            }
        }


        public void StartLoadData(int Type, System.Action<bool,string> handler)
        {
            StartLoadDataCallBack = handler;
            if (Application.platform == RuntimePlatform.Android)
            {
                // Off Android nothing is sent, and the handler stays stored without being called.
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "StartLoadData", Type);

            }
            else
            {
                UnityEngine.Debug.Log("不支持的运行环境");
            }
        }

        internal void OnJavaLoadDataResult(bool b,string str)
        {
            if (StartLoadDataCallBack != null)
            {
                // The handler is not cleared, so it receives every later load result along with
                // its text.
                StartLoadDataCallBack(b,str);
            }
        }

        /// <summary>
        /// 上传账户属性
        /// </summary>
        /// <param name="RoleData"></param>
        /// <param name="handler"></param>
        public void ReportRoleInfo(string RoleData, System.Action<bool> handler)
        {
            ReportRoleInfoCallBack = handler;
            if (Application.platform == RuntimePlatform.Android)
            {
                // Off Android only a log line is written, and the handler stays stored without
                // being called.
                Util.TryCallStaticJavaMethod("com.dordano.gsdk.GSDKJNI", "ReportRoleInfo", RoleData );

            }
            else
            {
                UnityEngine.Debug.Log("不支持的运行环境");
            }
        }

        internal void OnJavaReportRoleInfoResult(bool b)
        {
            if (ReportRoleInfoCallBack != null)
            {
                // The handler is not cleared, so repeated results all reach it.
                ReportRoleInfoCallBack(b);
            }
        }

        internal void OnJavaAccountlawResult(AccountlawResultInfo result)
        {
			// The callback is kept after it runs; when none is set, the result is only logged.
			if (accountLawCallback != null) {
			    accountLawCallback(result);
			}
			else{
				UnityEngine.Debug.Log("accountLawCallback=null");
			}
		}
    }
	
}
