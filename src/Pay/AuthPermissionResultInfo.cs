/*
 * Parses a permission result JSON string into a status and four optional strings.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Pay
{
	public enum AuthPermissionResultStatus{
		/// <summary>
		/// Values run from 0 to 3 by order, and InternalError is 100.
		/// </summary>
		Succeed, Failed, FailedAndNoProduct, FailedOther,

		InternalError=100,
	}

	public class AuthPermissionResultInfo
	{
		public AuthPermissionResultStatus Status;
		public string InfoStr;
		public string InternalErrorStr;
		public string TimeStr;
		public string PropID;

		public static AuthPermissionResultInfo FromJsonStr(string jsonStr)
		{
			var res = JSONNode.Parse (jsonStr);
			var r = new AuthPermissionResultInfo();

			if (res ["Status"] != null) {
				r.Status = (AuthPermissionResultStatus)res ["Status"].AsInt;
			} else {
				// Unlike the login results, a missing Status is reported as InternalError rather
				// than left at 0, which would read as Succeed.
				r.Status = AuthPermissionResultStatus.InternalError;
			}

			if (res ["InfoStr"] != null) {
				r.InfoStr = res ["InfoStr"].Value;
			}
			if (res["InternalErrorStr"] != null) {
				r.InternalErrorStr = res["InternalErrorStr"].Value;
			}
			if(res["TimeStr"] != null){
				r.TimeStr = res["TimeStr"].Value;
			}
			if (res["PropID"] != null) {
				r.PropID = res["PropID"].Value;
			}
			return r;
		}


	}
}
