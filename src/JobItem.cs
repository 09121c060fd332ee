/*
 * Fills one task row from DJob, picking the target, progress, reward and completion flag for Index
 * 0 to 3, and sets the claim button's state. Clicks are then handled by JobItemButton through its
 * EnAbled flag.
 */
using UnityEngine;

public class JobItem : MonoBehaviour {

	public int Index; 	//第几个任务
	
	private UILabel LabelDest;
	private string LabelDestText;	//任务描述字符串
	
	private UILabel LabelLocal;
	
	private UILabel RewardLabel;
	private UISprite IconSprite;

	private int DestNumber;		//任务目标
	private int LocalNumber;	//当前完成进度
	
	private string RewardType;	//奖励类型 Diamond/Gold
	private int RewardNum;		//任务数额
	
	private Transform ItemButton;


	private bool IsCompleted;	//该任务是否完成
	
	private GameObject IsEnd;
	
	// Use this for initialization
	void Start () {
		
		LabelDest=transform.Find("Label1").GetComponent<UILabel>();
		// The scene's label text is kept so the target can be appended to it instead of replacing
		// it.
		LabelDestText=LabelDest.text;
		LabelLocal=transform.Find("Label3").GetComponent<UILabel> ();
		
		RewardLabel=transform.Find("Reward/RewardLabel").GetComponent<UILabel>();
		IconSprite=transform.Find("Reward/IconSprite").GetComponent<UISprite>();
		
		ItemButton=transform.Find("CompleteButton");
		IsEnd=transform.Find ("IsEnd").gameObject;
				

		// These defaults stay in effect for any Index outside 0 to 3.
		DestNumber=1000;
		LocalNumber=0;
		RewardType="Gold";
		RewardNum=0;
		
		//根据任务索引从job类中获取相关任务完成信息
		if(Index==0)
		{
			DestNumber=DJob.JobComp.JobDest_0;
			LocalNumber=DJob.JobData.Job_0;
			RewardType=DJob.JobComp.RewardType_0;
			RewardNum=DJob.JobComp.RewardNum_0;
			IsCompleted=DJob.JobData.JobCompleted_0;
		}
		
		if(Index==1)
		{
			DestNumber=DJob.JobComp.JobDest_1;
			LocalNumber=DJob.JobData.Job_1;
			RewardType=DJob.JobComp.RewardType_1;
			RewardNum=DJob.JobComp.RewardNum_1;
			IsCompleted=DJob.JobData.JobCompleted_1;
		}
		
		if(Index==2)
		{
			DestNumber=DJob.JobComp.JobDest_2;
			LocalNumber=DJob.JobData.Job_2;
			RewardType=DJob.JobComp.RewardType_2;
			RewardNum=DJob.JobComp.RewardNum_2;
			IsCompleted=DJob.JobData.JobCompleted_2;
		}
		
		if(Index==3)
		{
			DestNumber=DJob.JobComp.JobDest_3;
			LocalNumber=DJob.JobData.Job_3;
			RewardType=DJob.JobComp.RewardType_3;
			RewardNum=DJob.JobComp.RewardNum_3;
			IsCompleted=DJob.JobData.JobCompleted_3;
		}
		
		//初始化任务界面信息
		RewardLabel.text=RewardNum.ToString();
		// Any other reward type keeps the sprite already set on IconSprite.
		if(RewardType=="Diamond")
		{
			IconSprite.spriteName="diamond";
		}
		
		LabelDest.text=LabelDestText+DestNumber.ToString()+"个";
		// With target 1000 and progress 250 the label reads 250/1000.
		LabelLocal.text=LocalNumber.ToString()+"/"+DestNumber.ToString();
		
		// There are three states. Below target the button is grayed, disabled and silenced. At or
		// past target it is enabled. Once the reward is claimed the IsEnd mark shows and the
		// button is hidden.
		if(IsCompleted==false && LocalNumber < DestNumber)
		{
			ItemButton.GetComponentInChildren<UISprite>().spriteName="GetDaily_gray";
			ItemButton.GetComponentInChildren<JobItemButton>().EnAbled=false;
			ItemButton.GetComponentInChildren<UIPlaySound>().audioClip=null;
		}
		
		if(IsCompleted==false && LocalNumber >= DestNumber)
		{
			ItemButton.GetComponentInChildren<JobItemButton>().EnAbled=true;
		}
		
		if(IsCompleted==true)
		{
			IsEnd.SetActive(true);
			ItemButton.gameObject.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {


	}

	
}
