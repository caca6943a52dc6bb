/*
 * Pins down edge rules that GSDK and the JSON classes keep: how appConfig text is cleaned and
 * merged over Java's app info, fallbacks when fields are missing, which boolean texts count as
 * true, which callbacks fire once, how check results are routed by order, and how JSON is parsed
 * and written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JalmeVan.Account.Login;
using JalmeVan.Pay;
using JalmeVan.Pay.CheckOrder;
using SimpleJSON;
using Xunit;

namespace JalmeVan.Tests
{
	public class RuleTests
	{
		[Fact]
		public void AppConfig_StripsSpacesAndEndQuotes_SkipsCommentsAndLinesWithoutSeparator_LastKeyWins()
		{
			// Traced: the commented line is skipped; the GameName line loses every space and its
			// end quotes, giving DemoGame; the line without '=' is skipped; PayKey's value "a="b"
			// splits at the first '=' and loses only its end quotes, giving a="b; the later
			// GameID, 2, wins.
			var gsdk = Host.Editor("  // GSDK_GameName=Commented\n GSDK_GameName = \"Demo Game\"\r\nno separator\nGSDK_PayKey=\"a=\"b\"\nGSDK_GameID=1\nGSDK_GameID=2\n");
			Assert.Equal(("DemoGame", "a=\"b", 2L), (gsdk.GSDKGameName, gsdk.GSDKPayKey, gsdk.GSDKGameID));
			// A test setting that is not a number makes Initialize throw FormatException.
			Assert.Throws<FormatException>(() => gsdk.Initialize("TestLoginStatus=one"));
		}

		[Fact]
		public void AppConfig_OverridesWhatJavaGaveOnAndroid()
		{
			var gsdk = Host.Android("{\"GSDK_GameName\":\"FromJava\",\"GSDK_GameID\":\"5\"}");
			// Config keys override Java's app info, and keys the config lacks, such as GSDK_GameID
			// 5, stay.
			gsdk.Initialize("GSDK_GameName=FromConfig");
			Assert.Equal(("FromConfig", 5L), (gsdk.GSDKGameName, gsdk.GSDKGameID));
		}

		[Fact]
		public void Results_FallBackWhenStatusIsMissing()
		{
			// Each result type has its own fallback for a missing Status; login's fallback,
			// Succeed, is also what Status 0 gives.
			var check = CheckOrderResultInfo.FromJsonStr("{}");
			Assert.Equal((ECheckOrderResultStatus.Unpaid, ""), (check.Status, check.Order));
			Assert.Equal(EPayResultStatus.Failed, PayResultInfo.FromJsonStr("{}").Status);
			Assert.Equal(AuthPermissionResultStatus.InternalError, AuthPermissionResultInfo.FromJsonStr("{}").Status);
			Assert.Equal(ELoginResultStatus.Succeed, LoginResultInfo.FromJsonStr("{}").Status);
			Assert.Equal("Currency", Host.Android().GetExchangeName());
		}

		[Fact]
		public void BooleanCallbacks_CountOnlyTheExactTrue()
		{
			var gsdk = Host.Android();
			var got = new List<bool>();
			gsdk.platformExitGame(got.Add);
			gsdk.startAuthCheck(got.Add);
			gsdk.StartSaveData(0, "", got.Add);
			gsdk.ReportRoleInfo("", got.Add);
			// Only the exact text "true" counts: "True", "1", "TRUE" and null each give false, and
			// each callback still runs once.
			Host.Java.OnJavaReturnPlatformExitGame("True");
			Host.Java.OnJavaAuthResult("1");
			Host.Java.OnJavaSaveDataResult("TRUE");
			Host.Java.OnJavaReportRoleInfoResult(null);
			Assert.Equal(new[] { false, false, false, false }, got);
		}

		[Fact]
		public void LoginAndPayCallbacksFireOnce_AgeAndPermissionStayRegistered()
		{
			var gsdk = Host.Android();
			int logins = 0, pays = 0, ages = 0, permissions = 0;
			gsdk.StartLoginAsnyc(r => logins++);
			gsdk.StartPayAsync(new PayInfo(), r => pays++);
			gsdk.SetUpdateAge(a => ages++);
			gsdk.StartAuthPermissionGUI("1", "item", r => permissions++);
			// Each answer is sent twice: login and pay callbacks are dropped after their first
			// answer, while age and permission handlers stay and see both.
			for (int i = 0; i < 2; i++) {
				Host.Java.OnJavaLoginResult("{}");
				Host.Java.OnJavaPayResult("{}");
				Host.Java.OnJavaUpdateAge("18");
				Host.Java.OnJavaReturnAuthPermission("{}");
			}
			Assert.Equal((1, 1, 2, 2), (logins, pays, ages, permissions));
		}

		[Fact]
		public void CheckOrderResult_ReachesOnlyItsOwnOrdersCallback_Once()
		{
			var gsdk = Host.Android();
			var got = new List<string>();
			gsdk.StartCheckOrderAsync("a", r => got.Add("a " + r.Status));
			gsdk.StartCheckOrderAsync("b", r => got.Add("b " + r.Status));
			// Results are routed by their Order: the repeated answer for b is ignored, and a's
			// Status 2 gives OrderNotExist.
			Host.Java.OnJavaCheckOrderResult("{\"Status\":0,\"Order\":\"b\"}");
			Host.Java.OnJavaCheckOrderResult("{\"Status\":0,\"Order\":\"b\"}");
			Host.Java.OnJavaCheckOrderResult("{\"Status\":2,\"Order\":\"a\"}");
			Assert.Equal(new[] { "b Paid", "a OrderNotExist" }, got);
			Assert.Equal(new[] { "StartCheckOrder a", "StartCheckOrder b" }, Host.Calls);
		}

		[Fact]
		public void Json_ParsesEscapesBareTokensAndNesting_MissingIsNull()
		{
			var n = JSON.Parse(" { \"s\" : \"q\\\"\\\\\\/\\b\\f\\n\\r\\t\\u00e9\", \"n\": -4.5e1 ,\"a\":[ 1, true ,\"x\"],\"o\":{\"k\": null} } ");
			Assert.Equal("q\"\\/\b\f\n\r\t\u00e9", n["s"].Value);
			// -4.5e1 stays as its text, and AsInt gives 0 because int.TryParse rejects the decimal
			// point and exponent.
			Assert.Equal(("-4.5e1", 0, 1, true), (n["n"].Value, n["n"].AsInt, n["a"][0].AsInt, n["a"][1].AsBool));
			Assert.Equal("{\"k\":null}", (string)n["o"]);
			// A missing key, an index past the end and a key on a string value all give a node
			// that equals null.
			Assert.True(n["missing"] == null && n["a"][3] == null && n["s"]["k"] == null);
			Assert.Null((string)n["missing"]);
			Assert.Null(JSON.Parse(""));
			Assert.Throws<FormatException>(() => JSON.Parse("{\"a\":1"));
		}

		[Fact]
		public void Json_WritesCompactInSetOrder_TypedValuesBare_FloatsInvariant()
		{
			var culture = CultureInfo.CurrentCulture;
			// de-DE writes decimals with a comma, so this checks that 1.5 is still written with a
			// dot.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try {
				var o = new JSONClass();
				o["s"] = "t\t\"q\"\u0001";
				// Setting a typed value on a missing key adds that key to the object.
				o["f"].AsFloat = 1.5f;
				o["gone"] = "x";
				o["null"] = (string)null;
				// A key set on a string value does nothing.
				o["s"]["k"] = "ignored";
				o.Remove("gone");
				// Re-setting s after removing gone keeps s in its first place; the null string is
				// written as bare null.
				o["s"] = "again";
				Assert.Equal("{\"s\":\"again\",\"f\":1.5,\"null\":null}", o.ToString());
				o["s"] = "t\t\"q\"\u0001";
				// The tab, quotes and control character are escaped on writing and come back
				// unchanged.
				Assert.Equal("t\t\"q\"\u0001", JSON.Parse(o.ToString())["s"].Value);
			} finally {
				CultureInfo.CurrentCulture = culture;
			}
		}
	}
}
