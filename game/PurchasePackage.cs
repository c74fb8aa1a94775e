/*
 * Holds one cash package: its label, credit amount, price text and store product id.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PurchasePackage
{
	public string txt;

	public int creditValue;

	public string usdValue;

	public string inAppPurchaseId;

	/// <summary>
	/// Arguments arrive untyped. Each text argument is coerced to string when it is not one
	/// already, and creditValue is unboxed as an int, so PopupCashBox's call with 4000 stores 4000.
	/// </summary>
	public PurchasePackage(object txt, object creditValue, object usdValue, object inAppPurchaseId)
	{
		PurchasePackage purchasePackage = this;
		object obj = txt;
		if (!(txt is string))
		{
			obj = RuntimeServices.Coerce(obj, typeof(string));
		}
		purchasePackage.txt = (string)obj;
		this.creditValue = RuntimeServices.UnboxInt32(creditValue);
		PurchasePackage purchasePackage2 = this;
		object obj2 = usdValue;
		if (!(usdValue is string))
		{
			obj2 = RuntimeServices.Coerce(obj2, typeof(string));
		}
		purchasePackage2.usdValue = (string)obj2;
		PurchasePackage purchasePackage3 = this;
		object obj3 = inAppPurchaseId;
		if (!(inAppPurchaseId is string))
		{
			obj3 = RuntimeServices.Coerce(obj3, typeof(string));
		}
		purchasePackage3.inAppPurchaseId = (string)obj3;
	}
}
