/*
 * Numbers login channels by declaration order, from Vistor as 0 to QQ as 5.
 */
using UnityEngine;

namespace JalmeVan.Account
{
	public enum LoginType{
		Vistor, Phone, WX, MiTV, LeTV, QQ
	}
}
