using UnityEngine;

/// <summary>
/// Shows the Loading dialogue under Father while the next scene loads.
/// </summary>
public class DialoguShow : MonoBehaviour {

	public Transform Father;
	
	private string LoadingPath="UIRes/Loading";
	
	public void Open(string SceneName)
	{
		GameObject LoadObject = Resources.Load<GameObject>(LoadingPath);
		GameObject Dialogue = Instantiate(LoadObject) as GameObject;
		Dialogue.name="Loading";
		Dialogue.transform.parent=Father;
		Dialogue.transform.localScale = new Vector3(1f,1f,1f);
		
		Application.LoadLevel(SceneName);
	}
}
