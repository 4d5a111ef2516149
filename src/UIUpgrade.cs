/*
 * Upgrade notice whose fourth child is the close button. Closing plays a click and closes
 * UIFewBlackBG if that node exists under UICanvas, otherwise Black, and then closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgrade : BaseWnd 
{
    public UIUpgrade Inint()
    {
        transform.GetChild(3).GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("按钮点击", 1f);
        // GameObject.Find returns null when the path is absent, and Unity's object-to-bool
        // conversion makes that false.
        if(GameObject.Find("UICanvas/UIFewBlackBG"))
        {
            WindowManager.GetInstance().Close<UIFewBlackBG>();
        }
        else
        {
            WindowManager.GetInstance().Close<Black>();
        }       
        WindowManager.GetInstance().Close<UIUpgrade>();       
    }
}
