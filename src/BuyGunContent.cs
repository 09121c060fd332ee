/*
 * Component with no behavior that only carries one gun name.
 */
using UnityEngine;

public class BuyGunContent : MonoBehaviour {

	public string GunName;	//要购买的枪枝名称
}
