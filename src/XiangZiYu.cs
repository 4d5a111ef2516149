/*
 * Keeps a clickable object visible for at most 20 seconds; clicking its reqiqiu-tagged collider
 * while intCanves is 1 and no window is open hides it, sets reqiqiuTime to 300 and opens the
 * related panel.
 */
using UnityEngine;

public class XiangZiYu : MonoBehaviour
{
    float times = 20;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PureSingleton<DataManager>.instance.intCanves == 1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Clicks are ignored while any window is open.
                if (WindowManager._windows.Count == 0)
                {
                    // A Raycast with a zero direction finds the 2D collider under the mouse point.
                    Vector2 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    RaycastHit2D hit = Physics2D.Raycast(mousepos, Vector2.zero);

                    if (hit.collider != null)
                    {
                        if (hit.collider.tag == "reqiqiu")
                        {
                            times = 20;
                            this.gameObject.SetActive(false);
                            PureSingleton<DataManager>.instance.reqiqiuTime = 300;
                            MonoSingletion<UIButten>.Instance.OpenXiangZiYu();
                            return;
                        }
                    }
                }
            }
        }
        
        // The countdown is reset to 20 whenever the object hides, so it starts full when
        // re-enabled.
        times -= Time.deltaTime;
        if (times <= 0)
        {
            times = 20;
            this.gameObject.SetActive(false);
        }
    }
}
