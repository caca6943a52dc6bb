/*
 * Collects the details of one purchase and writes them out as a JSON object string. Strings and
 * nonzero numbers are written only when set, while the three flags and TotalPay are always
 * written.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Pay
{
	public class PayInfo
	{
		public string PropName;
		public long PriceInCurrency;
		public string PropID;
		public string PayID;
		public float  ExchangeRate;
		public string UserID;
		public string UserAccount;
		public string ServerID;
		public string PropDesc;
		public bool IsBuyCycle = false;
		public bool IsPhone = false;
		public bool IsVisitor = false;
		public long TotalPay = 0;
		public string CallbackExtraInfo;

		public string ToJsonStr()
		{
			JSONClass res = new JSONClass ();
			if (!string.IsNullOrEmpty(PropName))
				res ["PropName"] = PropName;
			if (PriceInCurrency != 0)
				res ["PriceInCurrency"].AsInt = (int)PriceInCurrency;
			if (!string.IsNullOrEmpty (PropID))
				res ["PropID"] = PropID;
			if (!string.IsNullOrEmpty (PayID))
				res ["PayID"] = PayID;
			if(ExchangeRate != 0)
				res ["ExchangeRate"].AsFloat = ExchangeRate;
			if(!string.IsNullOrEmpty (UserID))
				res ["UserID"] = UserID;
			if(!string.IsNullOrEmpty (UserAccount))
				res ["UserAccount"] = UserAccount;
			if(!string.IsNullOrEmpty (ServerID))
				res ["ServerID"] = ServerID;
			if(!string.IsNullOrEmpty (PropDesc))
				res ["PropDesc"] = PropDesc;
			if(!string.IsNullOrEmpty (CallbackExtraInfo))
				res ["CallbackExtraInfo"] = CallbackExtraInfo;
			// The flags go out as the strings "True" or "False" from bool.ToString, not as JSON
			// booleans.
			res ["IsBuyCycle"] = IsBuyCycle.ToString();
			res ["IsPhone"] = IsPhone.ToString();
			res ["IsVisitor"] = IsVisitor.ToString();
			// TotalPay is written even when it is zero, narrowed to int.
			res["TotalPay"].AsInt = (int)TotalPay;
			return res.ToString();
		}
	}
}
