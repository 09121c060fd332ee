using UnityEngine;

public class LoadBgMusic : MonoBehaviour {

	private GameObject BgMusic;
	
	/// <summary>
	/// Keeps a single music object across scenes: reuse the tagged one, else create and mark it
	/// persistent.
	/// </summary>
	void  Awake () 
	{
		string path="UIRes/BackGroundMusic";
		
		//尝试获取已存在的BackGroundMusic
		BgMusic=GameObject.FindGameObjectWithTag("BackGroundMusic");
		
		//没有获取到时，尝试从文件中加载。
		if(BgMusic==null)
		{
			GameObject LoadObject =  Resources.Load<GameObject>(path);
			BgMusic = Instantiate(LoadObject) as GameObject;
			DontDestroyOnLoad(BgMusic);
		}
		
		//设置Name和坐标。
		BgMusic.name="BackGroundMusic";
		BgMusic.transform.localPosition=new Vector3(0,0,5);	//z尽可能设置的大一些。
		// Zero scale hides any visuals; the music object only needs its audio.
		BgMusic.transform.localScale=new Vector3(0,0,0);
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
