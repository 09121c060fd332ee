using UnityEngine;

/// <summary>
/// Sits on the object holding the gun rows; keeps the order of a gun the player could not pay for.
/// </summary>
public class GunPanel : MonoBehaviour {

	public string GunObjectName;	//下单枪枝所在行的名称
	
	public string OrderPrice;
	public string OrderCurrency;	//Gold/Diamond
	public string OrderGunName;
	
	public void OnOrder(string Price,string Currency,string GunName)
	{
		OrderPrice=Price;
		OrderCurrency=Currency;
		OrderGunName=GunName;
	}
}
