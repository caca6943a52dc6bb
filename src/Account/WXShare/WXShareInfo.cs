/*
 * Converts an Invitation_code value to and from a one-key JSON object string, so FromJsonStr reads
 * back what ToJsonStr writes.
 */
using UnityEngine;
using SimpleJSON;


namespace JalmeVan.Account.WXShare
{
    public class WXShareInfo
    {
        public string Invitation_code;

        public static WXShareInfo FromJsonStr(string jsonStr)
        {
            var r = new WXShareInfo();
            var n = JSONNode.Parse(jsonStr);
            // If the key is missing, Invitation_code stays null.
            if (n["Invitation_code"] != null)
            {
                r.Invitation_code = n["Invitation_code"].Value;
            }
            return r;
        }

        public string ToJsonStr()
        {
            var res = new JSONClass();
            res["Invitation_code"] = Invitation_code;
            return res.ToString();
        }
    }
}
