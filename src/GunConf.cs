using System.Collections.Generic;

/// <summary>
/// One gun of SysData/Guns/GunConf: its price, what a shot costs and does, and its fire rate.
/// </summary>
public class GunConf
{
    public string Name;
    public string ChName;
    public string Currency;
    public int Price;
    public int ExpendGold;
    public double ShootSpeed;
    public double Attack;
    public double Interval;
    public int Bursts;
    public double Crit;
    public double Penetrate;
    public double Dizziness;
    public double BlowRadius;
}
public class Guns
{
    public List<GunConf> Gun;
}
/// <summary>
/// The player's guns as saved in Pg000.dat: loaded, active, unlocked and bought.
/// </summary>
public class GunArchive
{
    public List<GunConf> LoadedGunList;
    public string LocalGunName;
    public List<string> LoadGunName;
    public List<string> UnlockGunName;
    public List<string> HasBoughtGun;
}
