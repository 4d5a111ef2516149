/*
 * Window that checks an 18-character ID number and shows the result in a UIHint popup. Init caches
 * the canvas and the input field and binds close and verify buttons. Verification checks the
 * length. Resolution forms a weighted sum of the first 17 digits, and Judge compares that sum
 * modulo 11 with the last character. Init must run first, since Verification and ShowInfor use the
 * fields it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UIIdCard : BaseWnd
{
    Transform UICanvas;
    string Output;
    InputField Input;
    InputField InputName;
    string ID;
    string Name;

    public UIIdCard Init()
    {
        UICanvas = GameObject.Find("UICanvas").transform;
        // Child 4 is the ID input, and children 1 and 2 are the close and verify buttons.
        Input = transform.GetChild(4).GetComponent<InputField>();

        transform.GetChild(1).GetComponent<Button>().onClick.AddListener(delegate { CloseWin(); });
        transform.GetChild(2).GetComponent<Button>().onClick.AddListener(delegate { Verification(); });
        return this;
    }
    /// <summary>
    /// Also closes UIFewBlackBG along with this window.
    /// </summary>
    public override void CloseWin()
    {
        WindowManager.GetInstance().Close<UIIdCard>();
        WindowManager.GetInstance().Close<UIFewBlackBG>();
    }
    /// <summary>
    /// 验证
    /// </summary>
    void Verification()
    {
        ID = Input.text.ToString();
        // Only the length is checked here. Any other length, longer or shorter, gets the "位数不够"
        // message. A non-digit in the first 17 characters makes int.Parse throw the
        // FormatException caught below.
        if (ID.Length == 18)
        {
            try
            {
                Resolution();
            }
            catch (FormatException)
            {
                Output = "您的身份证号不合法";
            }
        }
        else
        {
            Output = "您的身份证位数不够！";
        }
        ShowInfor(Output);
    }

    void Resolution()
    {
        // The weights for positions 1 to 17 are 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4,
        // 2, and the eighth digit is added as is.
        int num1 = (int.Parse(ID.Substring(0, 1))) * 7;
        int num2 = (int.Parse(ID.Substring(1, 1))) * 9;
        int num3 = (int.Parse(ID.Substring(2, 1))) * 10;
        int num4 = (int.Parse(ID.Substring(3, 1))) * 5;
        int num5 = (int.Parse(ID.Substring(4, 1))) * 8;
        int num6 = (int.Parse(ID.Substring(5, 1))) * 4;
        int num7 = (int.Parse(ID.Substring(6, 1))) * 2;
        int num8 = (int.Parse(ID.Substring(7, 1)));
        int num9 = (int.Parse(ID.Substring(8, 1))) * 6;
        int num10 = (int.Parse(ID.Substring(9, 1))) * 3;
        int num11 = (int.Parse(ID.Substring(10, 1))) * 7;
        int num12 = (int.Parse(ID.Substring(11, 1))) * 9;
        int num13 = (int.Parse(ID.Substring(12, 1))) * 10;
        int num14 = (int.Parse(ID.Substring(13, 1))) * 5;
        int num15 = (int.Parse(ID.Substring(14, 1))) * 8;
        int num16 = (int.Parse(ID.Substring(15, 1))) * 4;
        int num17 = (int.Parse(ID.Substring(16, 1))) * 2;

        int allNumber = num1 + num2 + num3 + num4 + num5 + num6 + num7 + num8 + num9 + num10 + num11 + num12 + num13 + num14 + num15 + num16 + num17;

        // The 18th character is the check character, passed as text so that X can be compared.
        Judge(allNumber, ID.Substring(17, 1));
    }

    void Judge(int allNum, string LastNum)
    {
        // The remainder 0 to 10 selects the single accepted last character: 0→1, 1→0, 2→X or x,
        // 3→9, 4→8, 5→7, 6→6, 7→5, 8→4, 9→3, 10→2. Example: a sum of 200 gives 200 % 11 = 2, so
        // only X passes. Every remainder sets Output.
        int num = allNum % 11;
        if (num == 0)
        {
            // For any remainder other than 2, a last character of X fails int.Parse with
            // FormatException, which Verification turns into the invalid message.
            if (int.Parse(LastNum) == 1)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 1)
        {
            if (int.Parse(LastNum) == 0)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 2)
        {
            if (!(LastNum == "x" || LastNum == "X"))
            {
                Output = "您的身份证号不合法";
            }
            else
            {
                Output = "恭喜验证通过";
            }
        }
        if (num == 3)
        {
            if (int.Parse(LastNum) == 9)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 4)
        {
            if (int.Parse(LastNum) == 8)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 5)
        {
            if (int.Parse(LastNum) == 7)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 6)
        {
            if (int.Parse(LastNum) == 6)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 7)
        {
            if (int.Parse(LastNum) == 5)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 8)
        {
            if (int.Parse(LastNum) == 4)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 9)
        {
            if (int.Parse(LastNum) == 3)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
        if (num == 10)
        {
            if (int.Parse(LastNum) == 2)
            {
                Output = "恭喜验证通过";
            }
            else
            {
                Output = "您的身份证号不合法";
            }
        }
    }

    void ShowInfor(string txt)
    {
        // The hint opens with the canvas cached in Init, and WinPopout then runs its scale
        // animation on it.
        UIHint uIHint = WindowManager.GetInstance().Open<UIHint>(UICanvas).Init(txt, 3);

        WinPopout.GetInstance().WinDoScale(uIHint.transform);
    }
}
