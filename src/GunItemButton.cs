/*
 * One script drives a gun row's buy, load and unload buttons, chosen by the IsBuy, IsLoad and
 * IsUnload flags. A purchase goes through DGun.BuyGun. On success it shows a one-second banner and
 * loads the gun. On a failure that carries a price it opens a buy dialogue through GunPanel.
 * Loading and unloading update DGun's loaded list, swap this button for its sibling, and add or
 * remove the footer icon through PanelIcon. Start must run before any click, because it caches the
 * ancestor transforms the other methods use.
 */
using UnityEngine;

public class GunItemButton : MonoBehaviour {

	public bool IsBuy=false;
	public bool IsLoad=false;
	public bool IsUnload=false;
	
	public string Name;
	public AudioClip SuccAudio;
	public AudioClip DefaulAudio;
	
	private string DialoguePath = "UIRes/OnOrding";
	private string BuyDialoguePath = "UIRes/BuyGunDialogue";
	
	private Transform GrandFather;
	private string[] GunNames;
	private Transform GrandGrandFather;
	
	// Use this for initialization
	void Start () {
		// The UMP cannot be unloaded, so its unload button is grayed and its flag cleared, and
		// clicks on it then do nothing.
		if(IsUnload==true && Name=="gun_ump")
		{
			transform.parent.FindChild ("UnloadButton/Background").GetComponent<UISprite>().spriteName="unload_gray";
			IsUnload=false;
		}
		
		GrandFather=transform.parent.parent;
       	GrandGrandFather = transform.parent.parent.parent.parent;
	}
	
	// Update is called once per frame
	void Update () {
	   
	}
	
	void OnClick () 
	{
		if(IsBuy==true)
		{	
			//购买枪枝，枪枝名称为Name；成功购买时返回值为Null
			string Result=DGun.BuyGun(Name);
			if(Result==null)
			{
				BuySuccess();
			}else //购买枪枝失败时，Result不为Null
			{
				NGUITools.PlaySound(DefaulAudio,1f,1f);
				
				// A failure result is split on '&' and its second field must parse as an integer.
				// For "x&30" the price is 30 and a dialogue opens, while "x&0" or a single field
				// stops after the failure sound.
				string[] ResultArray=Result.Split('&');
				
				if(ResultArray.Length<2)
				{
					return;
				}
				
				int Price=int.Parse(ResultArray[1]);

				if(Price<1)
				{
					return;
				}
				
				GrandFather.GetComponent<GunPanel>().GunObjectName=transform.parent.gameObject.name;
				GrandFather.GetComponent<GunPanel>().OnOrder(ResultArray[1],ResultArray[0],Name);
				OpenBuyDialogue();
			}
			return;
		}
		
		if(IsLoad==true)
		{
			LoadSuccess();
			return;
		}
		
		if(IsUnload==true)
		{
			UnLoadGun();
			return;
		}
		
	}
	
	public void BuySuccess()
	{
		
		NGUITools.PlaySound(SuccAudio,1f,1f);
		
		gameObject.SetActive(false);
		transform.parent.FindChild("GoldPrice").gameObject.SetActive(false);
		transform.parent.FindChild("DiamondPrice").gameObject.SetActive(false);	
		transform.parent.parent.parent.parent.Find("Success").gameObject.SetActive(true);		
		Invoke ("CloseSuccess",1);
		
		LoadSuccess();
		
	}
	
	
	//加载枪枝
	void LoadSuccess()
	{
		// When more than four guns are loaded, the gun at position 1 of the list is unloaded
		// first, through the unload button of the row at that gun's config index under
		// GrandFather.
		GunNames=DGun.GetLoadedGunNames();
		if(GunNames.Length>4)
		{
			string lastGun=GunNames[1];
			int index=DGun.GetGunConfIndex(lastGun);
			GrandFather.GetChild(index).Find("UnloadButton").GetComponent<GunItemButton>().UnLoadGun();
		}
		
		DGun.AddLoadedGun(Name);
		
		gameObject.SetActive(false);
		transform.parent.FindChild("UnloadButton").gameObject.SetActive(true);

		GrandGrandFather.Find("Foot/PanelIcon").GetComponent<PanelIcon>().AddLoadIcon(Name);
	}
	
	public void UnLoadGun()
	{
		gameObject.SetActive(false);
		transform.parent.FindChild("LoadButton").gameObject.SetActive(true);
		DGun.DeletLoadedGun(Name);
		
		GrandGrandFather.Find("Foot/PanelIcon").GetComponent<PanelIcon>().RemoveLoadIcon(Name);
	}
	
	void CloseSuccess()
	{
		transform.parent.parent.parent.parent.Find("Success").gameObject.SetActive(false);
	}
	
	void OpenBuyDialogue()
	{
		GameObject LoadObject = Resources.Load<GameObject>(BuyDialoguePath);
		GameObject Dialogue = Instantiate(LoadObject) as GameObject;
		Dialogue.name="BuyGunDialogue";
		
		GameObject Father = GameObject.Find ("windows/Content1");
		// Setting parent keeps the world transform, so local position and scale are reset
		// afterwards.
		Dialogue.transform.parent=Father.transform;
		Dialogue.transform.localPosition=new Vector3(0,0,0);
		Dialogue.transform.localScale = new Vector3(1f,1f,1f);
		
		Dialogue.transform.Find ("Content").GetComponent<BuyGunContent>().GunName=Name;
	}
	
	void OpenOrding()
	{
		if(GrandGrandFather==null)
		{
			return;
		}
		
		GameObject LoadObject = Resources.Load<GameObject>(DialoguePath);
		GameObject Dialogue = Instantiate(LoadObject) as GameObject;
		Dialogue.transform.parent=GrandGrandFather;
		Dialogue.name="OnOrding";
		Dialogue.transform.localScale = new Vector3(1f,1f,1f);
	}
	
}
