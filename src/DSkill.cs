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
