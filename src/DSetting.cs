/*
 * Reads the music and sound switches from PlayerPrefs ints, where any value above 0 means on and a
 * missing value also means on, and tracks the tutorial guide index.
 */
using UnityEngine;

public class DSetting : MonoBehaviour
{
    public static string MusicKey = "GameMusic";
    public static string SoundKey = "GameSound";
    public static bool MusicOpen = true;
    public static bool SoundOpen = true;
    private static string GuideKey = "GameGuide";
    private static string AttendKey = "GameAttend";
    public static int GuideIndex;
    void Awake()
    {
        int val = PlayerPrefs.GetInt(MusicKey, 1);
        if (val > 0)
        {
            MusicOpen = true;
        }
        else
        {
            MusicOpen = false;
        }
        val = PlayerPrefs.GetInt(SoundKey, 1);
        if (val > 0)
        {
            SoundOpen = true;
        }
        else
        {
            SoundOpen = false;
        }
        SetGuideStart();
    }

    /// <summary>
    /// GuideIndex defaults to 1, so the guide runs until SetGuideEnd stores 0.
    /// </summary>
    public static void SetGuideStart()
    {
        if(GuideIndex > 0)
        {
            return;
        }
        GuideIndex = PlayerPrefs.GetInt(GuideKey, 1);
    }
    public static void SetGuideEnd()
    {
        GuideIndex = 0;
        PlayerPrefs.SetInt(GuideKey, 0);
    }

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Returns true only when the stored text equals today's date in yyyy-MM-dd form; the default
    /// 00 never matches.
    /// </summary>
    public static bool IsAttend()
    {
        string Date = System.DateTime.Now.ToString("yyyy-MM-dd");
        string Val = PlayerPrefs.GetString(AttendKey, "00");
        if (Val == Date)
            return true;
        return false;
    }
}
