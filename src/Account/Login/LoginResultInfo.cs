using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Account.Login
{
	// The Enumeration literal name here must correspond to the ELoginResultInfoStatus
	// and THE ORDERS MUST BE SAME!!!
	public enum ELoginResultStatus{
		Succeed, UsernameFormatError, UsernameNotExist, PasswordFormatError, WrongPassword, Cancelled, VerifyFailed, Failed,
		
		InternalError=100, 
	}

	// corresponds to
	//     GSDKLoginListener.GSDKLoginResultInfo
	//
	// Since Dictionary is not supported for iOS, we only return a JSON string
	public class LoginResultInfo
	{
		public ELoginResultStatus Status;
		public int InternalErrorCode;
		public string ErrorMsg;
		public AccountInfo AccountInfo;
		public bool NoVerify = false;

		public static LoginResultInfo FromJsonStr(string jsonStr)
		{
			var res = JSONNode.Parse (jsonStr);
			var r = new LoginResultInfo();

			// Without Status, it stays 0, which is Succeed.
			if (res ["Status"] != null) {
				r.Status = (ELoginResultStatus)res ["Status"].AsInt;
			}
			// AccountInfo is a JSON string parsed a second time. NoVerify, ErrorMsg and
			// InternalErrorCode are not read.
			if (res ["AccountInfo"] != null) {
				r.AccountInfo = AccountInfo.FromJsonStr(res ["AccountInfo"].Value);
			}
			
			return r;
		}
	}
	
}
