/*
 * Drives GSDK through each of its features on two hosts. Host.Editor re-initializes the shared
 * instance with appConfig text, so results come back inside the call from configured values.
 * Host.Android loads the bridge's canned answers, initializes, then empties the call log; a test
 * then plays the Java side by calling the OnJava methods of the GSDKProxy that Initialize created.
 * Android tests check both what the callback received and the ordered bridge calls, written as
 * "Method arg1 arg2". Since the instance and the game-object list are static, a test resets them
 * through Host before using GSDK.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalmeVan.Account;
using JalmeVan.Account.AccountLaw;
using JalmeVan.Account.DaldemexLogin;
using JalmeVan.Account.Login;
using JalmeVan.Account.RestorePass;
using JalmeVan.Account.WXLogin;
using JalmeVan.Account.WXShare;
using JalmeVan.MainUpgrade;
using JalmeVan.Pay;
using JalmeVan.Pay.CheckOrder;
using UnityEngine;
using Xunit;

// GSDK is one shared instance and the stand-in's game objects are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalmeVan.Tests
{
	static class Host
	{
		// The Unity editor: GSDK's own simulation, with the text that appConfig.txt would hold.
		public static GSDK Editor(string appConfig = "TestLoginStatus=0")
		{
			// Set first because Initialize depends on it: the tests show the editor reading config
			// text while Android asks Java for app info.
			Application.platform = RuntimePlatform.WindowsEditor;
			// A null argument makes Initialize read StreamingAssets/appConfig.txt instead, as the
			// first test relies on.
			GSDK.Instance.Initialize(appConfig);
			return GSDK.Instance;
		}

		// Android: the JNI stand-in answers with the app info and the name/value pairs given;
		// its list of calls starts empty after Initialize.
		public static GSDK Android(string appInfo = "{}", params object[] answers)
		{
			Application.platform = RuntimePlatform.Android;
			// Cleared so one test's answers never reach the next; the app info is always answered,
			// with "{}" meaning no fields.
			AndroidJavaClass.Answers.Clear();
			AndroidJavaClass.Answers["GetGSDKAppInfoJson"] = appInfo;
			// Answers come as name/value pairs, e.g. ("GetExchangeRate", 10f) sets
			// Answers["GetExchangeRate"] = 10f; the bridge unboxes by cast, so a value must have
			// the exact type the call reads, and an odd count throws IndexOutOfRangeException.
			for (int i = 0; i < answers.Length; i += 2)
				AndroidJavaClass.Answers[(string)answers[i]] = answers[i + 1];
			GSDK.Instance.Initialize();
			// Cleared after Initialize so Host.Calls holds only the test's own calls, not
			// Initialize's app-info lookup.
			AndroidJavaClass.Calls.Clear();
			return GSDK.Instance;
		}

		// The Java side answers through the proxy that Initialize created.
		public static GSDKProxy Java => GameObject.Find("GSDKProxy").GetComponent<GSDKProxy>();

		// Each JNI call as "Method arg1 arg2 ...".
		public static string[] Calls => AndroidJavaClass.Calls.Select(c => string.Join(" ", new object[] { c.MethodName }.Concat(c.Args))).ToArray();
	}

	public class JobTests
	{
		[Fact]
		public void Initialize_InTheEditor_ReadsStreamingAssetsAppConfig()
		{
			Directory.CreateDirectory(Application.streamingAssetsPath);
			// The file is read as key=value lines, and GSDK_GameID comes back as the long 1001.
			var file = Path.Combine(Application.streamingAssetsPath, "appConfig.txt");
			File.WriteAllText(file, "GSDK_GameName=Demo\nGSDK_GameID=1001\nGSDK_PayKey=pk\n");
			try {
				var gsdk = Host.Editor(null);
				Assert.Equal(("Demo", 1001L, "pk"), (gsdk.GSDKGameName, gsdk.GSDKGameID, gsdk.GSDKPayKey));
			} finally {
				// Deleted in finally so no file stays beside the program for later runs.
				File.Delete(file);
			}
		}

		[Fact]
		public void Initialize_OnAndroid_ReadsAppInfoAndFlags_ChannelApartFromPlatform()
		{
			var gsdk = Host.Android("{\"GSDK_PlatformID\":\"11\",\"GSDK_Channel_ID\":\"22\",\"GSDK_GameID\":\"1001\",\"GSDK_ChannelRecord\":\"rec\"}",
				"IsInternalNetworkPlatform", true, "GuiAvailableLogin", true, "GetAccountProviderName", "acc");
			// The channel "22" must be kept apart from the platform "11"; the game ID text "1001"
			// becomes the long 1001.
			Assert.Equal(("11", "22", 1001L, "rec"), (gsdk.GSDKPlatformIDStr, gsdk.GSDKChannelIDStr, gsdk.GSDKGameID, gsdk.GSDKChannelRecord));
			// SupportPlatformAccount is given no answer and is expected false.
			Assert.Equal((true, true, false, "acc"), (gsdk.IsInternalNetworkPlatform(), gsdk.GuiAvailableLogin(), gsdk.SupportPlatformAccount(), gsdk.GetAccountProviderName()));
		}

		[Fact]
		public void Currency_ComesFromInitialize()
		{
			var gsdk = Host.Android("{}", "GetExchangeRate", 10f, "GetExchangeName", "Gem");
			// The expected price matches price divided by rate: 600 / 10 = 60.
			Assert.Equal(("Gem", 10f, 60f), (gsdk.GetExchangeName(), gsdk.GetExchangeRate(), gsdk.GetExchangePrice(600)));
		}

		[Fact]
		public void Login_InTheEditor_AnswersWithTheConfiguredStatusAndUID()
		{
			LoginResultInfo result = null;
			// Status 7 is expected as Failed and the UID as TestPlatformUID's value; the callback
			// runs inside the call, so result is already set on the next line.
			Host.Editor("TestLoginStatus=7\nTestPlatformUID=u1").StartLoginAsnyc(r => result = r);
			Assert.Equal((ELoginResultStatus.Failed, "u1"), (result.Status, result.AccountInfo.UID));
		}

		[Fact]
		public void Login_OnAndroid_ARetryFromTheCallbackGetsTheNextAnswer()
		{
			var gsdk = Host.Android();
			LoginResultInfo retried = null;
			// The first answer (Status 7) runs the outer callback, which starts a second login;
			// the second answer must reach only that new callback.
			gsdk.StartLoginAsnyc(r => gsdk.StartLoginAsnyc(again => retried = again));
			Host.Java.OnJavaLoginResult("{\"Status\":7}");
			// AccountInfo arrives as JSON text inside a string, and ServerID 5000000000 is past
			// int range, so this checks a long read.
			Host.Java.OnJavaLoginResult("{\"Status\":0,\"AccountInfo\":\"{\\\"ServerID\\\":5000000000}\"}");
			Assert.Equal((ELoginResultStatus.Succeed, 5000000000L), (retried.Status, retried.AccountInfo.ServerID));
		}

		[Fact]
		public void DaldemexLogin_InTheEditor_AnswersAsAPhoneLogin()
		{
			DaldemexLoginResultInfo result = null;
			// Status 5 is expected as Cancelled, and this login reports LoginType.Phone with the
			// configured UID.
			Host.Editor("TestLoginStatus=5\nTestPlatformUID=u2").StartDaldemexLoginWithGUI(new DaldemexLoginInfo(), r => result = r);
			Assert.Equal((ELoginResultStatus.Cancelled, LoginType.Phone, "u2"), (result.Status, result.LoginType, result.AccountInfo.UID));
		}

		[Fact]
		public void WXLogin_OnAndroid_SendsTheInfoAndReadsTheAccount()
		{
			var gsdk = Host.Android();
			WXLoginResultInfo result = null;
			gsdk.StartWXLoginWithGUI(new WXLoginInfo { isPhone = true }, r => result = r);
			// Status 4 maps to Failed on this result's own status enum; the account is again
			// nested JSON text.
			Host.Java.OnJavaWXLoginResult("{\"Status\":4,\"AccountInfo\":\"{\\\"AccountID\\\":\\\"wx1\\\",\\\"LoggedIn\\\":true}\"}");
			Assert.Equal((EWXLoginResultStatus.Failed, "wx1", true), (result.Status, result.wxAccountInfo.AccountID, result.wxAccountInfo.LoggedIn));
			// Expected true even though the bridge holds no answer for this call.
			Assert.True(gsdk.ChangeWXLoginUUID());
			// The login info reaches Java as its JSON text, and the UUID change calls the Java
			// method ChangeWXLoginAccountUUID.
			Assert.Equal(new[] { "StartWXLoginWithGUI {\"isPhone\":true}", "ChangeWXLoginAccountUUID" }, Host.Calls);
		}

		[Fact]
		public void WXShare_OnAndroid_HandsTheShareJsonToJava()
		{
			Host.Android().StartWXShareWithGUI(new WXShareInfo { Invitation_code = "c1" });
			Assert.Equal(new[] { "StartWXShareWithGUI {\"Invitation_code\":\"c1\"}" }, Host.Calls);
			// FromJsonStr reads back the same key that ToJsonStr wrote.
			Assert.Equal("c1", WXShareInfo.FromJsonStr("{\"Invitation_code\":\"c1\"}").Invitation_code);
		}

		[Fact]
		public void AccountLaw_InTheEditor_FailsAtOnce()
		{
			AccountlawResultInfo result = null;
			// The callback runs inside the call with Failed, so no Java answer is needed.
			Host.Editor().StartAccountlawWithGUI(r => result = r);
			Assert.Equal(EAccountResultStatus.Failed, result.Status);
		}

		[Fact]
		public void RestorePass_OnAndroid_ReachesTheCallbackWithJavasValues()
		{
			RestorePassResultInfo r = null;
			Host.Android().StartRestorePassAsync(info => r = info);
			// ServerTime is past int range, so it must be read as a long.
			Host.Java.OnJavaRestorePassResult("{\"Username\":\"ann\",\"UID\":\"u3\",\"Token\":\"t\",\"ServerTime\":1700000000000,\"LoggedIn\":true}");
			Assert.Equal(("ann", "u3", "t", 1700000000000L, true), (r.Username, r.UID, r.Token, r.ServerTime, r.LoggedIn));
			// StartRestorePassAsync calls the Java method StartRestorePassWithGUI with no
			// arguments.
			Assert.Equal(new[] { "StartRestorePassWithGUI" }, Host.Calls);
		}

		[Fact]
		public void ChangePass_OnAndroid_HandsOnJavasText()
		{
			string result = null;
			Host.Android().StartChangePassAsync(r => result = r);
			Host.Java.OnJavaChangePassResult("{\"Status\":1,\"UID\":\"u4\"}");
			// Java's text reaches the callback unparsed, exactly as given.
			Assert.Equal("{\"Status\":1,\"UID\":\"u4\"}", result);
			Assert.Equal(new[] { "StartChangePassWithGUI" }, Host.Calls);
		}

		[Fact]
		public void MainUpgrade_InTheEditor_FollowsTestHasMainUpgrade()
		{
			var got = new List<EMainUpgradeResultStatus>();
			// "false" gives NoNewVersion and "True", with a capital, still gives Succeed; a null
			// and an empty version are both accepted.
			Host.Editor("TestHasMainUpgrade=false").StartMainUpgradeAsync(null, r => got.Add(r.Status));
			Host.Editor("TestHasMainUpgrade=True").StartMainUpgradeAsync("", r => got.Add(r.Status));
			Assert.Equal(new[] { EMainUpgradeResultStatus.NoNewVersion, EMainUpgradeResultStatus.Succeed }, got);
		}

		[Fact]
		public void Pay_InTheEditor_GivesNoticeAgeThenResult()
		{
			var events = new List<string>();
			var gsdk = Host.Editor();
			gsdk.SetReturnCheckOrder(o => events.Add("notice " + o));
			gsdk.SetUpdateAge(a => events.Add("age " + a));
			// The order ID is generated, so it is taken from the first event; the same ID must
			// then appear in the notice and the result, in the order notice, age 100, result.
			gsdk.StartPayAsync(new PayInfo { PropID = "1001", PriceInCurrency = 600 }, r => events.Add(r.Status + " " + r.OrderIDStr));
			var order = events[0].Substring("notice ".Length);
			Assert.Equal(new[] { "notice " + order, "age 100", "Succeed " + order }, events);
		}

		[Fact]
		public void CheckOrder_InTheEditor_PaidOnlyForIssuedOrders()
		{
			var gsdk = Host.Editor();
			string order = null;
			gsdk.StartPayAsync(new PayInfo(), r => order = r.OrderIDStr);
			CheckOrderResultInfo paid = null, unknown = null;
			// Only an ID issued through pay checks as Paid; an unissued one such as "0" gives
			// OrderNotExist.
			gsdk.StartCheckOrderAsync(order, r => paid = r);
			gsdk.StartCheckOrderAsync("0", r => unknown = r);
			Assert.Equal((ECheckOrderResultStatus.Paid, order), (paid.Status, paid.Order));
			Assert.Equal((ECheckOrderResultStatus.OrderNotExist, "0"), (unknown.Status, unknown.Order));
		}

		[Fact]
		public void OrderNoticesAndAge_OnAndroid_ReachTheRegisteredCallbacks()
		{
			var gsdk = Host.Android();
			string notice = null;
			int age = 0;
			gsdk.SetReturnCheckOrder(o => notice = o);
			gsdk.SetUpdateAge(a => age = a);
			// Java sends the age as text; "16" reaches the callback as the int 16.
			Host.Java.OnJavaReturnCheckOrder("o7");
			Host.Java.OnJavaUpdateAge("16");
			Assert.Equal(("o7", 16), (notice, age));
			// Registering each handler is itself one call to Java.
			Assert.Equal(new[] { "SetReturnCheckOrder", "SetUpdateAge" }, Host.Calls);
		}

		[Fact]
		public void Permission_InTheEditor_IsUnpaid()
		{
			var gsdk = Host.Editor();
			AuthPermissionResultInfo item = null;
			int month = -1;
			gsdk.StartAuthPermissionGUI("1001", "item", r => item = r);
			gsdk.StartCheckMonthAuth(c => month = c);
			// Both checks answer inside the call in the editor; the month check is expected to
			// give 3.
			Assert.Equal((AuthPermissionResultStatus.Failed, "1001", 3), (item.Status, item.PropID, month));
		}

		[Fact]
		public void PlatformExit_OnAndroid_AsksJavaAndReportsItsAnswer()
		{
			var gsdk = Host.Android("{}", "hasPlatformExitGame", true);
			bool? exit = null;
			// hasPlatformExitGame is answered at once from the bridge; the exit result comes later
			// through the proxy as the text "true".
			Assert.True(gsdk.hasPlatformExitGame());
			gsdk.platformExitGame(b => exit = b);
			Host.Java.OnJavaReturnPlatformExitGame("true");
			Assert.True(exit);
			Assert.Equal(new[] { "hasPlatformExitGame", "platformExitGame" }, Host.Calls);
		}

		[Fact]
		public void AuthCheck_OnAndroid_ReportsJavasAnswer()
		{
			bool? ok = null;
			Host.Android().startAuthCheck(b => ok = b);
			Host.Java.OnJavaAuthResult("true");
			Assert.True(ok);
			Assert.Equal(new[] { "StartCheckAuth" }, Host.Calls);
		}

		[Fact]
		public void CloudSaveAndLoad_OnAndroid_HandOnTheResultAndTheData()
		{
			var gsdk = Host.Android();
			bool? saved = null;
			(bool, string) loaded = default((bool, string));
			gsdk.StartSaveData(1, "{\"coins\":5}", b => saved = b);
			gsdk.StartLoadData(1, (b, s) => loaded = (b, s));
			Host.Java.OnJavaSaveDataResult("true");
			// The load answer is a JSON array of the success flag and the data; the data reaches
			// the callback as its JSON text.
			Host.Java.OnJavaLoadDataResult("[true, {\"coins\":5}]");
			Assert.True(saved);
			Assert.Equal((true, "{\"coins\":5}"), loaded);
			// Arguments follow the method name, so slot 1 and the data text both show.
			Assert.Equal(new[] { "StartSaveData 1 {\"coins\":5}", "StartLoadData 1" }, Host.Calls);
		}

		[Fact]
		public void ReportRoleInfo_OnAndroid_ReportsJavasAnswer()
		{
			bool? ok = null;
			Host.Android().ReportRoleInfo("{\"level\":3}", b => ok = b);
			Host.Java.OnJavaReportRoleInfoResult("true");
			Assert.True(ok);
			Assert.Equal(new[] { "ReportRoleInfo {\"level\":3}" }, Host.Calls);
		}

		[Fact]
		public void LawAndAgreementPages_OnAndroid_ReachJava()
		{
			var gsdk = Host.Android();
			gsdk.ShowPrivateLaw();
			gsdk.ShowAgreement();
			Assert.Equal(new[] { "ShowPrivateLaw", "ShowAgreement" }, Host.Calls);
		}

		[Fact]
		public void SessionAndAppCalls_OnAndroid_ReachJavaWithTheirArguments()
		{
			var gsdk = Host.Android();
			gsdk.OnAppExiting();
			gsdk.SetServerID(7);
			gsdk.SetCharacterIDStr("c9");
			gsdk.StartRestartApp();
			// SetCharacterIDStr calls the Java method SetCharacterID; the others keep their names.
			Assert.Equal(new[] { "OnAppExiting", "SetServerID 7", "SetCharacterID c9", "StartRestartApp" }, Host.Calls);
		}

		[Fact]
		public void PlatformLookUps_GiveJavasAnswerOnAndroid_ElseTheirFallbacks()
		{
			var gsdk = Host.Android("{}", "GetYiJieUseId", "y1", "GetPayUseId", "p1", "CreateQrPng", true);
			Assert.Equal(("y1", "p1", true), (gsdk.GetYiJieUserID(), gsdk.GetPayUseId(), gsdk.IsCreateQrPng("qr", 10, 20, "dir", "qr.png")));
			Assert.Equal("CreateQrPng qr 10 20 dir qr.png", Host.Calls.Last());
			gsdk = Host.Editor();
			// With no Java in the editor, the user ID falls back to the text "null", the pay ID to
			// empty and QR creation to false.
			Assert.Equal(("null", "", false), (gsdk.GetYiJieUserID(), gsdk.GetPayUseId(), gsdk.IsCreateQrPng("qr", 10, 20, "dir", "qr.png")));
		}

		[Fact]
		public void Json_PayInfoAndLoginInfoWriteWhatJavaReads()
		{
			var pay = new PayInfo { PropName = "Gold", PriceInCurrency = 600, ExchangeRate = 0.5f };
			// PropID, never set, is absent; bool fields are written as quoted "False" text while
			// numbers stay bare, and 0.5 keeps its dot.
			Assert.Equal("{\"PropName\":\"Gold\",\"PriceInCurrency\":600,\"ExchangeRate\":0.5,\"IsBuyCycle\":\"False\",\"IsPhone\":\"False\",\"IsVisitor\":\"False\",\"TotalPay\":0}", pay.ToJsonStr());
			Assert.Equal("{\"isPhone\":true}", new WXLoginInfo { isPhone = true }.ToJsonStr());
			Assert.Equal("{\"isPhone\":false}", new DaldemexLoginInfo().ToJsonStr());
		}
	}
}
