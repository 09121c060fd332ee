/*
 * Plain data holders, where LoadTips groups an array of Tip records.
 */
using UnityEngine;
using LitJson;

public class Tip  {

	public string ObjectName;
	public string SpriteName;
	public string Title;
	public string Descrip;
	
}

public class LoadTips  {
	
	public Tip[] LoadTip; 
	
}
