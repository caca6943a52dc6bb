/*
 * Parses an upgrade result JSON string into a status and an error message.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

namespace JalmeVan.MainUpgrade
{
	public enum EMainUpgradeResultStatus
	{
		/// <summary>
		/// The first seven values run from 0 to 6 by order. ServerError and JSONError are fixed at
		/// 8 and 9, leaving 7 unnamed, and InternalError is 100.
		/// </summary>
		Succeed, Failed,Cancelled, NoNewVersion, MainUpgradeNotSupported, PHPError, SourceListEmpty, ServerError = 8, JSONError = 9, InternalError=100
	}

	// corresponds to
	//     GSDKMainUpgradeListener.GSDKMainUpgradeResultInfo
	//
	// Since Dictionary is not supported for iOS, we only return a JSON string
	public class MainUpgradeResultInfo
	{
		public EMainUpgradeResultStatus Status;
		/// <summary>
		/// ErrorMsg starts empty, so a result without that key gives an empty string, not null.
		/// </summary>
		public string ErrorMsg = string.Empty;

		public static MainUpgradeResultInfo FromJsonStr(string jsonStr)
		{
			var res = JSONNode.Parse (jsonStr);
			var r = new MainUpgradeResultInfo();

			if (res ["Status"] != null) {
                r.Status = (EMainUpgradeResultStatus)res ["Status"].AsInt;
			}

			if (res ["ErrorMsg"] != null) {
				r.ErrorMsg = res ["ErrorMsg"].Value;
			} 

			return r;
		}

	}
	
}
