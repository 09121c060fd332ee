// Stand-in for the NGUI interface kit, which can't be had here: the widgets' fields that the game sets,
// and no drawing or sound.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
    public float fillAmount = 1f;
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
}

public static class NGUITools
{
    /// <summary>No sound device: plays nothing.</summary>
    public static void PlaySound(AudioClip clip, float volume, float pitch)
    {
    }
}
