/*
 * Converts amounts between plain numbers and short Chinese-unit strings. ChangeChinese picks the
 * unit 万, 亿, 兆 or 万兆 from the digit count and uses CutOut to keep about four significant digits.
 * ChangeNum reads such a string back by multiplying the number in front of the unit. Both methods
 * overwrite the shared fields num and digit on every call.
 */
using System;
using System.Linq;
using System.Text;

public class Transition : PureSingleton<Transition>
{
    float num = 0;
    int digit = 0;

    /// <summary>
    /// Cleared at the start of each ChangeChinese call, so one builder serves every call.
    /// </summary>
    private System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
    /// <summary>
    /// 中文制汉化程序
    /// </summary>
    public string ChangeChinese(double goldNum)
    {
        stringBuilder.Clear();

        // Rounding to a whole number first makes the string length equal the digit count used to
        // choose the unit; "F0" writes every digit, where the default form turns large amounts to
        // exponent form.
        goldNum = Math.Round(goldNum, 0);

        string gold = goldNum.ToString("F0");

        int digitCount = gold.Length;

        float numOut = float.Parse(gold);

        if (digitCount < 5)
        {
            stringBuilder.Append(goldNum);

            return stringBuilder.ToString();
        }
        else if (digitCount < 9)
        {
            digit = CutOut(numOut, 10000);

            num = (float)Math.Round(numOut / 10000f, digit);

            stringBuilder.Append(num);
            stringBuilder.Append("万");
        }
        else if (digitCount < 13)
        {
            digit = CutOut(numOut, 100000000);

            num = (float)Math.Round(numOut / 100000000f, digit);

            stringBuilder.Append(num);
            stringBuilder.Append("亿");
        }
        else if (digitCount < 17)
        {
            digit = CutOut(numOut, 1000000000000);

            num = (float)Math.Round(numOut / 1000000000000f, digit);

            stringBuilder.Append(num);
            stringBuilder.Append("兆");
        }
        else if (digitCount < 21)
        {
            digit = CutOut(numOut, 10000000000000000);

            num = (float)Math.Round(numOut / 10000000000000000f, digit);

            stringBuilder.Append(num);
            stringBuilder.Append("万兆");
        }

        // Amounts of 21 or more digits match no branch, so the builder stays empty and an empty
        // string is returned.
        return stringBuilder.ToString();
    }

    private int CutOut(double num, long multiple)
    {
        string dn = (num / multiple).ToString();

        // The fewer digits before the point, the more decimals are kept, so the scaled value shows
        // about four significant digits.
        if (dn.Split('.')[0].Length == 1)
            return 3;
        else if (dn.Split('.')[0].Length == 2)
            return 2;
        else if (dn.Split('.')[0].Length == 3)
            return 1;
        else
            return 0;
    }

    public float ChangeNum(string goldNum)
    {
        // 万兆 is tested before 万 because any string with 万兆 also contains 万. Splitting on 万 leaves
        // the number in front.
        if (goldNum.Contains("万兆"))
        {
            num = float.Parse(goldNum.Split('万')[0]) * 10000000000000000;
            return num;
        }
        else if (goldNum.Contains("万"))
        {
            num = float.Parse(goldNum.Split('万')[0]) * 10000;
            return num;
        }
        else if (goldNum.Contains("亿"))
        {
            num = float.Parse(goldNum.Split('亿')[0]) * 100000000;
            return num;
        }
        else if (goldNum.Contains("兆"))
        {
            num = float.Parse(goldNum.Split('兆')[0]) * 1000000000000;
            return num;
        }
        else if (goldNum.Length <= 4)
        {
            return float.Parse(goldNum);
        }

        return 0;
    }
}
