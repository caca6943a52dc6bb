/*
 * Holds one account's fields and builds them from a JSON string. Each known key is copied into its
 * property and then removed from the parsed node, so whatever keys remain become ExtraJson.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Account
{
	public class AccountInfo
	{
		public string UID{get; set;}
		public string Username{get; set;}
		public string Password{get; set;}
		public string CharacterID{get; set;}
		public long ServerID{get; set;}
		public JSONNode ExtraJson{get; set;}
		public bool LoggedIn{ get; set;}
		public bool Binded{ get;set;}

		public AccountInfo()
		{
			// ExtraJson starts as an empty object, so a directly built instance holds an empty
			// object rather than null.
			ExtraJson = new JSONClass ();
		}

		public static AccountInfo FromJsonStr(string jsonStr)
		{
			var r = new AccountInfo ();
			var n = JSONNode.Parse (jsonStr);
			// When a key is missing, the check fails and the property keeps its default: null for
			// strings, false for flags and zero for ServerID.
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
			if (n ["CharacterID"] != null) {
				r.CharacterID = n ["CharacterID"].Value;
				n.Remove ("CharacterID");
			}
			if (n ["Binded"] != null) {
				r.Binded = n ["Binded"].AsBool;
				n.Remove ("Binded");
			}
			if (n ["ServerID"] != null) {
				// Read through AsDouble, so IDs beyond the int range come through intact.
				r.ServerID = (long)n ["ServerID"].AsDouble;
				n.Remove ("ServerID");
			}
			r.ExtraJson = n; // The left fields go in here

			return r;
		}
	}
}
