/*
 * Parses a login result JSON string into a status, a login type and account fields.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Account.DaldemexLogin
{
	// corresponds to
	//     GSDKDaldemexLoginListener.GSDKDaldemexLoginResultInfo
	//
	// Since Dictionary is not supported for iOS, we only return a JSON string
	public class DaldemexLoginResultInfo
	{
        public Login.ELoginResultStatus Status;
		public int InternalErrorCode;
		public string ErrorMsg;
		public AccountInfo AccountInfo;
		public LoginType LoginType;

		public static DaldemexLoginResultInfo FromJsonStr(string jsonStr)
		{
			var res = JSONNode.Parse (jsonStr);
			var r = new DaldemexLoginResultInfo();

			if (res ["Status"] != null) {
                // A missing Status leaves the default 0, which reads as Succeed.
                r.Status = (Login.ELoginResultStatus)res["Status"].AsInt;
			}
			if (res ["LoginType"] != null) {
				// LoginType numbers follow declaration order, so 2 maps to WX.
				r.LoginType = (LoginType)res ["LoginType"].AsInt;
			}
			if (res ["AccountInfo"] != null) {
				// AccountInfo arrives as a JSON string inside the outer JSON, so its Value is
				// parsed again by AccountInfo.FromJsonStr.
				r.AccountInfo = AccountInfo.FromJsonStr(res ["AccountInfo"].Value);
			}

			return r;

		}
	}

}
