using UnityEngine;

public class JobItemButton : MonoBehaviour {

	public bool EnAbled=false;	//专属属性。
	
	/// <summary>
	/// Read from the parent JobItem in Start, so JobItem must sit on the parent.
	/// </summary>
	private int Index=0;		//任务索引，第几个任务
	
	private string NormalName="complete";
	private string PressName="complete_press";
	
	// Use this for initialization
	void Start () {
		
		//获取任务索引
		Index=transform.parent.GetComponent<JobItem>().Index;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick () 
	{
		
		if(EnAbled==false)
		{
			return;
		}
		
		//任务完成，改变任务按钮样式
		GetComponentInChildren<UISprite>().spriteName=NormalName;
	
		//执行奖励
		DJob.GetReward(Index);
		
		//禁用此按钮，防止用户连点
		EnAbled=false;
		
		//任务完成，改变任务按钮样式
		GetComponentInChildren<UISprite>().spriteName="complete_gray";
		transform.parent.Find("IsEnd").gameObject.SetActive(true);
		GetComponentInChildren<UIPlaySound>().audioClip=null;
		
	}
	
	void OnPress()
	{
		if(EnAbled==false)
		{
			return;
		}
		
		//任务完成，改变任务按钮样式
		GetComponentInChildren<UISprite>().spriteName=PressName;
	}
}
