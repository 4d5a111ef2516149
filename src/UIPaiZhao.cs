/*
 * Photo window. Closing plays the close sound, reactivates GameControl's UIScene2 and closes this
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPaiZhao : BaseWnd {

    void Start () {
		
	}
	
	void Update () {
		
	}

    public UIPaiZhao Init()
    {
        transform.Find("Btn_close").GetComponent<Button>().onClick.AddListener(CloseWin);
        return this;
    }

    public override void CloseWin()
    {
        AudioController.Instance.SoundPlay("CloseWin", 1);
        GameControl.Instance.UIScene2.gameObject.SetActive(true);
        WindowManager.GetInstance().Close<UIPaiZhao>();
    }
}
