/*
 * Receives result strings through public methods on a MonoBehaviour and passes each one on to the
 * GSDK.Instance singleton. Most methods first convert the string: JSON payloads go through each
 * result type's FromJsonStr, flag strings become bools by comparison with "true", one code becomes
 * an int, and the load-data payload is split out of a JSON array. The class keeps no state of its
 * own.
 */
using UnityEngine;
using JalmeVan.Account.Login;
using JalmeVan.Account.RestorePass;
using JalmeVan.MainUpgrade;
using JalmeVan.Pay;
using JalmeVan.Account.AccountLaw;
using JalmeVan.Account.WXLogin;
using JalmeVan.Account.DaldemexLogin;
using JalmeVan.Pay.CheckOrder;

namespace JalmeVan
{
	/// <summary>
	/// Each handler looks up GSDK.Instance at call time rather than caching it.
	/// </summary>
	public class GSDKProxy :MonoBehaviour {
		public void OnJavaAccountlawResult(string accountlawInfo)
		{
			AccountlawResultInfo accountlawresultinfo = AccountlawResultInfo.FromJsonStr (accountlawInfo);
			GSDK.Instance.OnJavaAccountlawResult (accountlawresultinfo);
		}
		public void OnJavaLoginResult(string loginInfo)
		{
			LoginResultInfo loginResultInfo = LoginResultInfo.FromJsonStr(loginInfo);
			GSDK.Instance.OnJavaLoginResult(loginResultInfo);
		}

		public void OnJavaRestorePassResult(string restorePassInfo)
		{
			RestorePassResultInfo restorePassResultInfo = RestorePassResultInfo.FromJsonStr(restorePassInfo);
			GSDK.Instance.OnJavaRestorePassResult(restorePassResultInfo);
		}

		public void OnJavaChangePassResult(string changePassInfo)
		{
			// The change-password result is forwarded as the raw string with no parsing;
			// OnJavaReturnCheckOrder and OnJavaUpdateAge do the same.
			GSDK.Instance.OnJavaChangePassResult(changePassInfo);
		}

		public void OnJavaMainUpgradeResult(string mainUpgradeInfoStr)
		{
			MainUpgradeResultInfo mainUpgradeResultInfo = MainUpgradeResultInfo.FromJsonStr(mainUpgradeInfoStr);
			GSDK.Instance.OnJavaMainUpgradeResult(mainUpgradeResultInfo);
		}

		public void OnJavaPayResult(string payResultInfoStr)
		{
			// Logging comes before FromJsonStr, so the raw payload is recorded even if parsing
			// throws.
			Debug.Log ("GSDKProxy OnJavaPayResult called! <str>" + payResultInfoStr);
			PayResultInfo payResultInfo = PayResultInfo.FromJsonStr (payResultInfoStr);
			GSDK.Instance.OnJavaPayResult (payResultInfo);
		}
		public void OnJavaCheckOrderResult(string checkOrderInfoStr)
		{
			CheckOrderResultInfo checkOrderResultInfo = CheckOrderResultInfo.FromJsonStr (checkOrderInfoStr);
			GSDK.Instance.OnJavaCheckOrderResult (checkOrderResultInfo);
		}

		public void OnJavaWXLoginResult(string wxloginInfo)
		{
			WXLoginResultInfo wxloginResultInfo = WXLoginResultInfo.FromJsonStr (wxloginInfo);
			GSDK.Instance.OnJavaWXLoginResult (wxloginResultInfo);
		}
		public void OnJavaDaldemexLoginResult(string youguloginresultinfo)
		{
			DaldemexLoginResultInfo daldemexLoginResultInfo = DaldemexLoginResultInfo.FromJsonStr (youguloginresultinfo);
			GSDK.Instance.OnJavaDaldemexLoginResult (daldemexLoginResultInfo);
		}
		public void OnJavaReturnCheckOrder(string checkorder)
		{
			GSDK.Instance.OnJavaReturnCheckOrder (checkorder);
		}

		public void OnJavaUpdateAge(string result)
		{
			GSDK.Instance.OnJavaUpdateAge (result);
		}

		public void OnJavaReturnAuthPermission(string AuthResultInfoStr)
		{
			Debug.Log ("GSDKProxy OnJavaReturnAuthPermission called! <str>" + AuthResultInfoStr);
			AuthPermissionResultInfo AuthInfo = AuthPermissionResultInfo.FromJsonStr (AuthResultInfoStr);
			GSDK.Instance.OnJavaAuthResult (AuthInfo);
		}
		public void OnJavaReturnAuthInt(string code)
		{
			Debug.Log ("GSDKProxy OnJavaReturnAuthInt called! <str>" + code);
			// int.Parse throws on null or non-numeric text such as "ok", and GSDK is then not
			// called; "200" arrives as 200.
			GSDK.Instance.OnJavaAuthIntResult (int.Parse(code));
		}
		public void OnJavaReturnPlatformExitGame(string result)
		{
			// Only the exact, case-sensitive string "true" yields true; "True", "1" or null all
			// give false. OnJavaAuthResult, OnJavaSaveDataResult and OnJavaReportRoleInfoResult
			// follow the same rule.
			if (result == "true") {
				GSDK.Instance.OnResultplatformExitGame (true);
			} else {
				GSDK.Instance.OnResultplatformExitGame (false);
			}
		}
		public void OnJavaAuthResult(string result)
		{
			if (result == "true") {
				GSDK.Instance.OnResultAuth (true);
			} else {
				GSDK.Instance.OnResultAuth (false);
			}
		}
		public void OnJavaSaveDataResult(string result)
		{
			if (result == "true") {
				GSDK.Instance.OnJavaSaveDataResult (true);
			} else {
				GSDK.Instance.OnJavaSaveDataResult (false);
			}			   
		}
		public void OnJavaLoadDataResult(string result)
		{
			// The payload is read as a JSON array: element 0 becomes the success flag via AsBool,
			// and element 1 is handed on as an unconverted node, so [true, {"coins":5}] calls
			// OnJavaLoadDataResult with true and the {"coins":5} node.
			var N = SimpleJSON.JSON.Parse(result);
			GSDK.Instance.OnJavaLoadDataResult (N[0].AsBool, N[1]);
		}
 		public void OnJavaReportRoleInfoResult(string result)
		{
			if (result == "true") {
				GSDK.Instance.OnJavaReportRoleInfoResult (true);
			} else {
				GSDK.Instance.OnJavaReportRoleInfoResult (false);
			}
		}
	
	}
}
