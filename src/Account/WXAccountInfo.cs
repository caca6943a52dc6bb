/*
 * Builds account fields from a JSON string by copying each known key into its property and
 * removing it, so the remaining keys of the parsed node become ExtraJson.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Account
{
	public class WXAccountInfo
	{
		public bool LoggedIn{ get; set;}
		public string Game{get;set;}
		public string AccountID { get; set;}
		public string AccountName { get; set;}
		/// <summary>
		/// LoginTime is kept as the raw string value, with no conversion to a number or date.
		/// </summary>
		public string LoginTime { get; set; }
		public JSONNode ExtraJson { get; set;}

		public WXAccountInfo()
		{
			// ExtraJson starts as an empty object, so a directly built instance holds an empty
			// object rather than null.
			ExtraJson = new JSONClass ();
		}
		public static WXAccountInfo FromJsonStr(string jsonStr)
		{
			var r = new WXAccountInfo ();
			var n = JSONNode.Parse (jsonStr);
			if (n ["LoggedIn"] != null) {
				r.LoggedIn = n ["LoggedIn"].AsBool;
				n.Remove ("LoggedIn");
			}
			if(n["Game"] !=null){
				r.Game = n["Game"].Value;
				n.Remove("Game");
			}
			if (n ["AccountID"] != null) {
				r.AccountID = n ["AccountID"].Value;
				n.Remove ("AccountID");
			}
			if (n ["AccountName"] != null) {
				r.AccountName = n ["AccountName"].Value;
				n.Remove ("AccountName");
			}
			if (n ["LoginTime"] != null) {
				r.LoginTime = n ["LoginTime"].Value;
				n.Remove ("LoginTime");
			}
			r.ExtraJson = n; // The left fields go in here

			return r;
		}
	}
}
