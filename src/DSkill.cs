using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class SkillArchive
{
    public string Name;
    public int Leve;
    public double LocalVal;
}
public class SkillTexts
{
    public List<SkillText> Text;
}
public class UnlockCondy
{
    public string Name;
    public string ChName;
    public int Leve;
}
/// <summary>
/// One upgrade level of a skill: its current value, its next value and the cost in gold and
/// diamonds.
/// </summary>
public class SkillConf
{
    public int Leve;
    public double LocalVal;
    public double NextVal;
    public int Gold;
    public int Diamond;
}
public class Confs
{
    public string Name;
    public List<SkillConf> Skill;
}
/// <summary>
/// Skill config from SysData/Skills/SkillConf and the player's skill levels, kept as JSON in
/// PlayerPrefs.
/// </summary>
public class DSkill
{
    private static List<Confs> SkillList;
    private static List<SkillArchive> PlaySkills;

    private static string SkillFileName = "SysData/Skills/SkillConf";
    private static string SkillKey = "SkillKey";

    /// <summary>
    /// Loads the config and the archive once. A new archive holds each skill at its first level.
    /// </summary>
    public static void Init()
    {
        if (SkillList == null)
        {
            TextAsset ta = Resources.Load(SkillFileName) as TextAsset;
            SkillList = JsonMapper.ToObject<List<Confs>>(ta.text);
        }
        if (PlaySkills != null)
        {
            return;
        }
        string json = PlayerPrefs.GetString(SkillKey, string.Empty);
        if (json != string.Empty)
        {
            PlaySkills = JsonMapper.ToObject<List<SkillArchive>>(json);
            return;
        }
        PlaySkills = new List<SkillArchive>();
        foreach (Confs c in SkillList)
        {
            SkillArchive sa = new SkillArchive();
            sa.Name = c.Name;
            sa.Leve = c.Skill[0].Leve;
            sa.LocalVal = c.Skill[0].LocalVal;
            PlaySkills.Add(sa);
        }
        PlayerPrefs.SetString(SkillKey, JsonMapper.ToJson(PlaySkills));
    }

    /// <summary>
    /// The skill's value at the player's level; 0 for an unknown skill.
    /// </summary>
    public static double GetSkillVal(string Name)
    {
        Init();
        foreach (SkillArchive sa in PlaySkills)
        {
            if (sa.Name == Name)
            {
                return sa.LocalVal;
            }
        }
        return 0;
    }
}
