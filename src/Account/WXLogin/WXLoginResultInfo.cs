/*
 * Parses a login result JSON string into a status and a WXAccountInfo. The AccountInfo key holds a
 * nested JSON string, which WXAccountInfo.FromJsonStr parses in turn.
 */
using UnityEngine;
using SimpleJSON;


namespace JalmeVan.Account.WXLogin
{
    public enum EWXLoginResultStatus
    {
        /// <summary>
        /// Values 0 to 4 follow declaration order, and InternalError is fixed at 100.
        /// </summary>
        Succeed, Cancelled, GetUlrFail, GetPictureFail, Failed, InternalError = 100
    }
    // corresponds to
    //     GSDKWXLoginListener.GSDKWXLoginResultInfo
    //
    // Since Dictionary is not supported for iOS, we only return a JSON string
    public class WXLoginResultInfo
    {
        public EWXLoginResultStatus Status;
        public int InternalErrorCode;
        public string ErrorMsg;
        public WXAccountInfo wxAccountInfo;

        public static WXLoginResultInfo FromJsonStr(string jsonStr)
        {
            var res = JSONNode.Parse(jsonStr);
            var r = new WXLoginResultInfo();

            // A missing Status leaves the default 0, which reads as Succeed.
            if (res["Status"] != null)
            {
                r.Status = (EWXLoginResultStatus)res["Status"].AsInt;
            }
            if (res["AccountInfo"] != null)
            {
                r.wxAccountInfo = WXAccountInfo.FromJsonStr(res["AccountInfo"].Value);
            }

            return r;
        }
    }

}
