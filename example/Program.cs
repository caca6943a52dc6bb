// A game's script in the Unity editor: GSDK answers from its own simulation, driven by
// StreamingAssets/appConfig.txt beside the program.
using UnityEngine;
using JalmeVan;
using JalmeVan.Pay;

public static class Program
{
	public static void Main()
	{
		var gsdk = GSDK.Instance;
		gsdk.Initialize();
		Debug.Log("[game] " + gsdk.GSDKGameName + ", game ID " + gsdk.GSDKGameID);
		// Both handlers are set before paying because, in the editor, a payment raises an order
		// notice and an age update before its own result arrives.
		gsdk.SetReturnCheckOrder(order => Debug.Log("[game] order notice: " + order));
		gsdk.SetUpdateAge(age => Debug.Log("[game] age: " + age));
		gsdk.StartLoginAsnyc(login => Debug.Log("[game] login: " + login.Status + ", UID " + login.AccountInfo.UID));
		var payInfo = new PayInfo { PropName = "Gold", PropID = "1001", PriceInCurrency = 600 };
		// The order check runs inside the pay callback since the order ID exists only once the
		// payment result gives it.
		gsdk.StartPayAsync(payInfo, pay => {
			Debug.Log("[game] pay: " + pay.Status + ", order " + pay.OrderIDStr);
			gsdk.StartCheckOrderAsync(pay.OrderIDStr, check => Debug.Log("[game] order " + check.Order + " checked: " + check.Status));
		});
		// A null version is passed; in the editor the answer follows TestHasMainUpgrade in
		// appConfig.txt.
		gsdk.StartMainUpgradeAsync(null, upgrade => Debug.Log("[game] main upgrade: " + upgrade.Status));
		gsdk.StartAuthPermissionGUI("1001", "item", auth => Debug.Log("[game] permission for " + auth.PropID + ": " + auth.Status));
	}
}
