using System.Collections.Generic;

/// <summary>
/// Plain data holder with public fields; Unlock may be null until assigned, so check before
/// iterating.
/// </summary>
public class SkillText
{
    /// <summary>
    /// 名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 中文名称
    /// </summary>
    public string ChName;

    /// <summary>
    /// 描述
    /// </summary>
    public string Descrip;

    /// <summary>
    /// 解释
    /// </summary>
    public string Explana;

    /// <summary>
    /// 解锁条件
    /// </summary>
    public List<UnlockCondy> Unlock;
}
