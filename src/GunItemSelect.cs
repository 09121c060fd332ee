/*
 * Shows the selected gun's image, its crit, penetrate and dizziness icons, and its stat bars when
 * its row is clicked, after Start fills the bars with default values.
 */
using UnityEngine;

public class GunItemSelect : MonoBehaviour {

	public GunConf Conf;



	// Use this for initialization
	void Start () {
		// Default bars: speed 8 fills 8/10 = 0.8, hurt 1.5 fills 1.5/50 = 0.03, and price is
		// empty.
		SetGunOptionBar("SpeedOption",8);
		SetGunOptionBar("HurtOption",1.5f);
		SetGunOptionBar("PriceOption",0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnClick () 
	{
		GameObject.Find("Doc/GunSprite").GetComponent<UISprite>().spriteName=Conf.Name+"_img";
		
		// Each icon is white when its stat is above zero and black otherwise.
		if(Conf.Crit>0)
		GameObject.Find("Doc/GunOption/CritOption/Icon").GetComponent<UISprite>().color=Color.white;
		else
		GameObject.Find("Doc/GunOption/CritOption/Icon").GetComponent<UISprite>().color=Color.black;
		
		
		
		if(Conf.Penetrate>0)
		GameObject.Find("Doc/GunOption/PenetrateOption/Icon").GetComponent<UISprite>().color=Color.white;
		else
		GameObject.Find("Doc/GunOption/PenetrateOption/Icon").GetComponent<UISprite>().color=Color.black;
		
		
		if(Conf.Dizziness >0)
		GameObject.Find("Doc/GunOption/DizzinessOption/Icon").GetComponent<UISprite>().color=Color.white;
		else
		GameObject.Find("Doc/GunOption/DizzinessOption/Icon").GetComponent<UISprite>().color=Color.black;
		
		
		SetGunOptionBar("SpeedOption",(float)Conf.ShootSpeed);
		SetGunOptionBar("HurtOption",(float)Conf.Attack);
		SetGunOptionBar("PriceOption",Conf.ExpendGold);
	}
	
	void SetGunOptionBar(string Name,float Value)
	{
		float Max=50f;
		
		if(Name=="SpeedOption")
		{
			Max=10f;
		}
		
		if(Name=="PriceOption")
		{
			Max=100f;
		}
		
		string BarPath="Doc/GunOption/"+Name+"/Bar";
		// Bars scale against 10 for speed, 100 for price and 50 for anything else, then are
		// clamped to 0..1, so a price of 150 gives 1.5 and fills the bar completely.
		float value=Value/Max;
		if(value <0){value=0;}
		if(value >1){value=1;}
		GameObject.Find(BarPath).GetComponent<UISprite>().fillAmount=value;
	}
}
