/*
 * Serializes the isPhone flag into a JSON object string with that single boolean key.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Account.DaldemexLogin
{
	public class DaldemexLoginInfo
	{
		public bool isPhone;

		public string ToJsonStr()
		{
			var res = new JSONClass ();
			res ["isPhone"].AsBool = isPhone;
			return res.ToString ();
		}
	}
}
