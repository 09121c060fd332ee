/*
 * Component with no behavior that holds a single integer step.
 */
using UnityEngine;

public class Guide : MonoBehaviour {

	public int GuideStep;	//新手引导的第几步
}
