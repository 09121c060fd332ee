/*
 * A button script that spends two diamonds to restore the player's health. Start caches the normal
 * and pressed sprite names and loads the falling-diamond prefab. OnPress shows the pressed sprite
 * and sets leveCamera.OnButton. OnClick restores the normal sprite, clears that flag, and then
 * heals. With fewer than two diamonds, OnClick pauses time and opens a purchase dialogue instead.
 */
using UnityEngine;

public class UIAddBlood : MonoBehaviour {

    private string NormalName;
    private string PressName;
    private GameObject FallDiamond;
    private string FallDiamondPath = "Prefabs/diamond-2";
    private string AlertDiamondDialoguePath = "UIRes/AlertDiamondDialogue";

    void Start() {
        NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
        PressName = NormalName + "_press";
        FallDiamond = Resources.Load<GameObject>(FallDiamondPath);
    }

    void Update() {

    }

    void OnClick() {
        if (NormalName != null) {
            GetComponentInChildren<UISprite>().spriteName = NormalName;
        }
        leveCamera.OnButton = false;
        // Nothing is charged when health is zero or already full.
        if (Mathf.Approximately(0f, DLeve.PlayHp)) {
            return;
        }
        if (Mathf.Approximately(DLeve.PlayInitHp, DLeve.PlayHp)) {
            return;
        }
        if (Dplayer.PlayerLocalData.Diamond < 2) {
            Time.timeScale = 0f;
            OpenDialoue();
            return;
        }
        // Heals by at most 100. For example, with 300 initial health, 150 becomes 250, while 250
        // is capped at 300.
        if (DLeve.PlayInitHp - DLeve.PlayHp > 100f) {
            DLeve.PlayHp += 100f;
        } else {
            DLeve.PlayHp = DLeve.PlayInitHp;
        }
        Dplayer.PlayerLocalData.Diamond -= 2;
        // Spawns a diamond effect 0.6 world units right of the click and destroys it after one
        // second.
        Vector2 screenPosition = Input.mousePosition;
        Vector2 worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);
        Vector2 spawnPosition = worldPosition;
        spawnPosition.x = worldPosition.x + 0.6f;
        GameObject diamond = Instantiate(FallDiamond, spawnPosition, transform.rotation) as GameObject;
        Destroy(diamond, 1f);
    }

    void OnPress() {
        leveCamera.OnButton = true;
        if (PressName != null) {
            GetComponentInChildren<UISprite>().spriteName = PressName;
        }
    }

    void OpenDialoue() {
        GameObject prefab = Resources.Load<GameObject>(AlertDiamondDialoguePath);
        GameObject dialogue = Instantiate(prefab) as GameObject;
        // The dialogue is parented under Anchor/Panel/Dialogue and its scale is reset to 1
        // afterwards.
        GameObject parent = GameObject.Find("Anchor/Panel/Dialogue");
        dialogue.transform.parent = parent.transform;
        dialogue.name = "AlertDiamondDialogue";
        dialogue.transform.localScale = new Vector3(1f, 1f, 1f);
        dialogue.GetComponent<AlertDialogue>().Price = 45;
        dialogue.GetComponent<AlertDialogue>().GoodType = "Diamond";
    }
}
