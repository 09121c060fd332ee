/*
 * Returns to the scene named in BackScene, either directly or through a DialoguShow loading
 * screen.
 */
using UnityEngine;

public class JumpButton : MonoBehaviour {

	public bool NotOpenLoad=false;	//如果是true，则不显示/读取Loading界面，直接切换关卡。
    public string BackScene; 		//返回的关卡名
	
	public string NormalName="back";
	public string PressName="back_press";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//点击跳转关卡。
	void OnClick()
	{
		// An empty BackScene makes clicks and presses do nothing.
		if(BackScene != string.Empty)
		{
			GetComponentInChildren<UISprite>().spriteName=this.NormalName;
			// Time scale is restored to 1 before leaving, so a paused game runs again.
			Time.timeScale=1;
			if(NotOpenLoad==true)
			{
				Application.LoadLevel (BackScene);
			}else
			{
				GetComponent<DialoguShow>().Father=transform.parent;
				GetComponent<DialoguShow>().Open (BackScene);
			}
			
		}
	}
	
	void OnPress()
	{
		if(this.BackScene != string.Empty)
		{
			GetComponentInChildren<UISprite>().spriteName=PressName;
		}
	}
}
