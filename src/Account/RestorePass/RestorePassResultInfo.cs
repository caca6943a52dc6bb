/*
 * Reads a password-restore result from a JSON string. Each known key is copied into its property
 * and removed from the parsed node. Unlike AccountInfo, any leftover keys are dropped with the
 * node when the method returns.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Account.RestorePass
{
	public class RestorePassResultInfo
	{
		public string Username{get; set;}
		public string Password{get; set;}
		public string UID{get; set;}
		public string Token{get; set;}
		public long ServerTime{get; set;}
		public bool LoggedIn{get; set;}

		public static RestorePassResultInfo FromJsonStr(string jsonStr)
		{
			// A missing key leaves its property at the default: null strings, false for LoggedIn
			// and zero for ServerTime.
			var r = new RestorePassResultInfo ();
			var n = JSONNode.Parse (jsonStr);
			if (n ["Username"] != null) {
				r.Username = n ["Username"].Value;
				n.Remove ("Username");
			}
			if (n ["Password"] != null) {
				r.Password = n ["Password"].Value;
				n.Remove ("Password");
			}
			if (n ["UID"] != null) {
				r.UID = n ["UID"].Value;
				n.Remove ("UID");
			}
			if (n ["LoggedIn"] != null) {
				r.LoggedIn = n ["LoggedIn"].AsBool;
				n.Remove ("LoggedIn");
			}
			if (n ["Token"] != null) {
				r.Token = n ["Token"].Value;
				n.Remove ("Token");
			}
			if (n ["ServerTime"] != null) {
				// ServerTime is read through AsDouble, which holds a millisecond timestamp exactly.
				r.ServerTime = (long)n ["ServerTime"].AsDouble;
				n.Remove ("ServerTime");
			}

			return r;
		}
	}
}
