using UnityEngine;
using UnityEngine.UI;

public class UIPaiZhao : BaseWnd {

    void Start () {
		
	}
	
	void Update () {
		
	}
}
