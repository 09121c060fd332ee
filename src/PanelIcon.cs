using UnityEngine;

/// <summary>
/// The shop's footer: one child sprite, named after the gun, per loaded gun.
/// </summary>
public class PanelIcon : MonoBehaviour {

	void Start () {
		foreach(string gun in DGun.GetLoadedGunNames())
		{
			AddLoadIcon(gun);
		}
	}
	
	public void AddLoadIcon(string Name)
	{
		GameObject Icon=new GameObject(Name);
		Icon.transform.parent=transform;
		Icon.AddComponent<UISprite>().spriteName=Name+"_icon";
	}
	
	public void RemoveLoadIcon(string Name)
	{
		Transform Icon=transform.Find(Name);
		if(Icon!=null)
		{
			Destroy(Icon.gameObject);
		}
	}
}
