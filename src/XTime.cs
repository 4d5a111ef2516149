using System;

/// <summary>
/// Saved countdowns in seconds (jzpos*time count up to 30) and the last login time.
/// </summary>
[Serializable]
public class XTime
{
    public int roleid;
    public int getdiatime;
    public int getgoldtime;
    public int getguizutime;
    public int getjianzhutime;
    public int getshipintime;
    public int jiezhitime;
    public int qingjiezhitime;
    public int shichangupgradetime;
    public int shuaxindogtime;
    public int jzpos1time;
    public int jzpos2time;
    public int jzpos3time;
    public int jzpos4time;
    public int jzpos5time;
    public int jzpos6time;
    public int jzpos7time;
    public int skill1;
    public int skill2;
    public int skill3;
    public string logintime;
}
