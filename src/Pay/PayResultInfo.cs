using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Pay
{
	// The Enumeration literal name here must correspond to the ResultInfoStatus
	// and THE ORDERS MUST BE SAME!!!
	public enum EPayResultStatus{
		/// <summary>
		/// Codes 3 to 5 and 7 to 9 are unused. A new name placed after Cancelled without an
		/// explicit value would take 3.
		/// </summary>
		Succeed, Failed, Cancelled, FailedToGetOrder = 6, 
        HaveBuy = 10,
		BindAccount = 11,

		InternalError=100,
	}

	// corresponds to
	//    GSDKPayListener.GSDKPayResultInfo
	//
	// Since Dictionary is not supported for iOS, we only return a JSON string
	public class PayResultInfo{
		public EPayResultStatus Status;
		public string InfoStr;
		public int InternalErrorCode;
		public string InternalErrorStr;
		public string OrderIDStr;

		public static PayResultInfo FromJsonStr(string jsonStr)
		{
			var res = JSONNode.Parse (jsonStr);
			var r = new PayResultInfo();

			// A missing Status falls back to Failed, so an incomplete reply is never read as
			// Succeed (0).
			if (res ["Status"] != null) {
				r.Status = (EPayResultStatus)res ["Status"].AsInt;
			} else {
				r.Status = EPayResultStatus.Failed;
			}

			// InternalErrorCode and InternalErrorStr are not read here and keep their defaults.
			if (res ["OrderIDStr"] != null) {
				r.OrderIDStr = res ["OrderIDStr"].Value;
			} 

			if (res ["InfoStr"] != null) {
				r.InfoStr = res ["InfoStr"].Value;
			}

			return r;
		}
	}
	
}
