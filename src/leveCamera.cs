/*
 * One static flag, false at startup, that any script can read.
 */
using UnityEngine;

public class leveCamera : MonoBehaviour {

	public static bool OnButton=false;	//为true时，点击落在按钮上
}
