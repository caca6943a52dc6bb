using UnityEngine;

namespace JalmeVan.Account.AccountLaw
{
	public enum EAccountResultStatus{
		/// <summary>
		/// Codes start at 1, so 0 matches no name.
		/// </summary>
		Succeed = 1, Cancelled = 2, Failed = 3
		}
	public class AccountlawResultInfo
	{
		
		public EAccountResultStatus Status;
		
		public static AccountlawResultInfo FromJsonStr(string str) {
			var r = new AccountlawResultInfo ();
			// The reply is a bare integer, not JSON. Int32.Parse throws on non-numeric or null
			// text.
			r.Status = (EAccountResultStatus)System.Int32.Parse (str);
			return r;
		}
	}
}
