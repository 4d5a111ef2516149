using System;

/// <summary>
/// The locally saved account.
/// </summary>
[Serializable]
public class Player
{
    public string accountid;

    public Player(string accountid)
    {
        this.accountid = accountid;
    }
}
