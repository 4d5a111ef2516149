using System;

/// <summary>
/// The album price of a dog grade and how often it was claimed.
/// </summary>
[Serializable]
public class XPrice
{
    public int roleid;
    public int grade;
    public double price;
    public int times;

    public XPrice()
    {
    }

    public XPrice(int roleid, int grade, double price)
    {
        this.roleid = roleid;
        this.grade = grade;
        this.price = price;
    }
}
