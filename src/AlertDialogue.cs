/*
 * Component with no behavior: holds a price and its good type.
 */
using UnityEngine;

public class AlertDialogue : MonoBehaviour {

	public int Price;
	public string GoodType;	//Diamond/Gold
}
