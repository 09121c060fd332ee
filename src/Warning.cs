using UnityEngine;

/// <summary>
/// Popup that removes its own GameObject 1.5 seconds after it starts.
/// </summary>
public class Warning : MonoBehaviour {

    // Use this for initialization
    void Start() {
        Destroy(gameObject, 1.5f);
    }

    // Update is called once per frame
    void Update() {

    }
}
