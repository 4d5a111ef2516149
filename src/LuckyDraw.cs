/*
 * Scrolls a column of prize images through fixed positions and stops them after a short spin.
 * StartGame sets each image's sprite from the atlas by config id and starts the motion. After 500
 * ms DrawFun runs SetMoveSpeed, which sets the speed to 5, drops it to 1 after 0.5 s, and after
 * another 0.5 s allows the stop. The stop happens when the third image next wraps, and then
 * UILuckyDraw shows the name. CloseWIn cancels the pending timer and the speed coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 
using UnityEngine.UI; 


public class LuckyDraw : MonoSingletion<LuckyDraw>
{ 
    public Button DrowBtn;
    public Image[] ArardImgArr;
    public int[] _Arrcfgid;
    public float AniMoveSpeed = 3;//图标移动速度

    /// <summary>
    /// One entry per image, one slot apart. ArardImgArr must hold at most four images (the five
    /// positions make four segments, so a fifth would wrap onto the first), and _Arrcfgid at least as
    /// many ids.
    /// </summary>
    float[] progress = new float[] { 0, 1, 2, 3, 4 };
    /// <summary>
    /// Slot positions from top to bottom. An image whose progress lies between two slots is
    /// interpolated between them.
    /// </summary>
    Vector3[] AniPosV3 = new Vector3[] { Vector3.up * 348,
    Vector3.up * 170 ,
    Vector3.zero,
    Vector3.down * 174 ,
    Vector3.down * 348 }; 
    bool isAutoStop = false;
    /// <summary>
    /// Starts true, so nothing moves before StartGame clears it.
    /// </summary>
    bool isStopUpdatePos = true;
    Coroutine moveSpeedCoroutine;

    //开始抽奖
    public void StartGame(int[] Arrcfgid)
    {
        _Arrcfgid = Arrcfgid;
         
        ShowSpr();//图片显示

        isAutoStop = false;
        isStopUpdatePos = false; 
        TimerManager.instance.doOnce(500, DrawFun); 
    }

    void ShowSpr() {
        for (int i = 0; i < ArardImgArr.Length; i++)
        {   
            ArardImgArr[i].sprite = MyAtlasManager.Instance().
                LoadSprite("DogSpriteAtlas", _Arrcfgid[i].ToString());
        }
    }

    void Update() {

        if (isStopUpdatePos)
        {
            return;  
        } 
        var step = Time.deltaTime * AniMoveSpeed;
        for (int i = 0; i < ArardImgArr.Length; i++)
        {
            progress[i] += step;
            ArardImgArr[i].transform.localPosition = MovePosition(i);
        }
    }

    Vector3 MovePosition(int i) {
        // Example: progress 2.25 gives index 2, so the image sits 25% of the way from zero to
        // down*174, at y ≈ -43.5. Once progress reaches 4 or more, the integer part is subtracted
        // and the image snaps back to the top.
        int index = Mathf.FloorToInt(progress[i]);
        if (index > AniPosV3.Length - 2)
        {
            progress[i] -= index;
            index = 0;
            // Only image 2 is checked, so the whole column stops on the frame that image wraps,
            // with the other images wherever they are.
            if (i == 2 && isAutoStop)  
            {
                isStopUpdatePos = true;
                WindowManager.GetInstance().Get<UILuckyDraw>().ShowName(); 
            }
            return AniPosV3[index];
        }
        return Vector3.Lerp(AniPosV3[index], AniPosV3[index + 1], progress[i] - index);
    }
    void DrawFun() {
        isAutoStop = false;
        moveSpeedCoroutine = StartCoroutine(SetMoveSpeed(0.5f));  
    }

    IEnumerator SetMoveSpeed(float time) { 
        AniMoveSpeed = 5;
        yield return new WaitForSeconds(time);
        AniMoveSpeed = 1; 
        yield return new WaitForSeconds(time); 
        isAutoStop = true; 
    }

    public void CloseWIn() { 
        TimerManager.instance.clearTimer(DrawFun); 
        if (moveSpeedCoroutine != null)
        {
            StopCoroutine(moveSpeedCoroutine);
            moveSpeedCoroutine = null;
        }
    }
}
