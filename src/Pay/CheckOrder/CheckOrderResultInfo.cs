/*
 * Parses an order check JSON string into a status, an order and an error message, with defaults
 * for missing keys.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Pay.CheckOrder
{
	public enum ECheckOrderResultStatus{
		Paid, Unpaid, OrderNotExist, NetworkError, JsonError,
		
		InternalError = 100,
	}

	public class CheckOrderResultInfo
	{
		public ECheckOrderResultStatus Status;
		public string ErrorMsg;
		public string Order;
		public static CheckOrderResultInfo FromJsonStr(string jsonStr)
		{
			var res = JSONNode.Parse (jsonStr);
			var r = new CheckOrderResultInfo();

			if (res ["Status"] != null) {
				r.Status = (ECheckOrderResultStatus)res ["Status"].AsInt;
			} else {
				// A missing Status counts as Unpaid rather than 0, which would mean Paid.
				r.Status = ECheckOrderResultStatus.Unpaid;
			}
			if (res ["Order"] != null) {
				// The node is turned into a string through its implicit conversion. A missing key
				// gives an empty string instead of null.
				r.Order = res ["Order"];
			} else {
				r.Order = "";
			}
			if (res ["ErrorMsg"] != null) {
				r.ErrorMsg = res ["ErrorMsg"].Value;
			}

			return r;
		}
	}
}
