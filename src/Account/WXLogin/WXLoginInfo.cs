/*
 * Serializes the isPhone flag into a one-key JSON object string, the same shape that
 * DaldemexLoginInfo produces.
 */
using UnityEngine;
using SimpleJSON;

namespace JalmeVan.Account.WXLogin
{
    public class WXLoginInfo
    {
        public bool isPhone;

        public string ToJsonStr()
        {
            var res = new JSONClass();
            res["isPhone"].AsBool = isPhone;
            return res.ToString();
        }

    }
}
