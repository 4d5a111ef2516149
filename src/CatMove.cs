/*
 * Lets the player press and drag a pet between shelf slots. Pressing or starting a drag sets the
 * pet's animator bools, hides its shadow and enlarges it, while release clears the bools, brings
 * the shadow back after a timer and shrinks the pet. During a drag the pet stops catching
 * raycasts, so OnEndDrag can read the target under the pointer. It then either hands a move or
 * swap to DisposeAction.ChangePosition or tweens the pet back to the parent it had when the drag
 * began.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


public class CatMove : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, ICanvasRaycastFilter, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Read by IsRaycastLocationValid. It is false from OnBeginDrag until OnEndDrag finishes, and
    /// OnEnable sets it true again.
    /// </summary>
    private bool isRaycastLocationValid = true;
    private Vector3 offectPos = new Vector3(0, 0, 40);//宠物被拖拽中的偏移值，0，0
    private Transform nowParent;
    private Camera canvasCamera;
    private int cfgid;
    private Animator animator;//宠物的动画控制器，动画参数在状态机
    private Transform shadow;//宠物的阴影化
    private int ShelfNum;
    void Start()
    {
        // The object's name must parse as an integer config id, or int.Parse throws. The id's
        // parity later chooses which set of animator bools is used.
        cfgid = int.Parse(transform.name);
        animator = transform.GetChild(0).GetChild(0).GetComponent<Animator>();
        shadow = transform.GetChild(0).Find("shadow");
        canvasCamera = Camera.main;
    }

    private void OnEnable()
    {
        isRaycastLocationValid = true;
    }

    //按下
    public void OnPointerDown(PointerEventData eventData)
    {
        canvasCamera = Camera.main;
        // Odd ids use istiqi and isxunhuan, even ids the names ending in 2, so id 7 sets istiqi
        // and id 8 sets istiqi2.
        if (cfgid % 2 != 0)
        {
            animator.SetBool("istiqi", true);
            animator.SetBool("isxunhuan", true);
        }
        else
        {
            animator.SetBool("istiqi2", true);
            animator.SetBool("isxunhuan2", true);
        }
        shadow.gameObject.SetActive(false);
        if (DataManager.instance.CurRole.issoundeffect)
        {
            string soundName = ZTConfig.instance.GetDBItem(cfgid).Sound;
            AudioController.Instance.SoundPlay(soundName, 1f);
        }
        transform.localScale = Vector3.one * 130;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (cfgid % 2 != 0)
        {
            animator.SetBool("istiqi", false);
            animator.SetBool("isxunhuan", false);
        }
        else
        {
            animator.SetBool("istiqi2", false);
            animator.SetBool("isxunhuan2", false);
        }
        // The shadow does not return at once on release; Showshadow runs only when the timer fires
        // with delay 200.
        TimerManager.instance.doOnce(200, Showshadow);
        DisposeAction.instance.ClearConceal();
        //记得回到原尺寸
        transform.localScale = Vector3.one * 110;

    }

    void Showshadow()
    {
        shadow.gameObject.SetActive(true);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        //id
        ShelfNum = int.Parse(transform.parent.name);
        if (cfgid % 2 != 0)
        {
            animator.SetBool("istiqi", true);
            animator.SetBool("isxunhuan", true);
        }
        else
        {
            animator.SetBool("istiqi2", true);
            animator.SetBool("isxunhuan2", true);
        }
        shadow.gameObject.SetActive(false);
        DisposeAction.instance.ShowCanPos(cfgid, this.gameObject);
        nowParent = transform.parent;
        // From here the pet no longer blocks raycasts, so pointerCurrentRaycast in OnEndDrag names
        // what lies under the pet instead of the pet itself.
        isRaycastLocationValid = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = canvasCamera.ScreenToWorldPoint(Input.mousePosition) + offectPos;
        //加大10左右
        transform.localScale = Vector3.one * 130;

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GameObject go = eventData.pointerCurrentRaycast.gameObject;
        // A drop on either object held in DisposeAction.use only sends the pet back to its start
        // parent.
        if (DisposeAction.instance.use[0] == go || DisposeAction.instance.use[1] == go)
        {
            SetParentAndPosition(transform, nowParent);
            isRaycastLocationValid = true;
        }
        else if (go != null && go != nowParent.gameObject)
        {
            if (go.tag.Equals("Grid"))
            {
                // A grid's name is its shelf number. Shelves listed in useInt refuse drops, and a
                // shelf whose dicInsItem entry is not null is occupied, so both cases send the pet
                // back.
                int gridShelfNum = int.Parse(go.transform.name);
                if (DisposeAction.instance.useInt[0] == gridShelfNum || DisposeAction.instance.useInt[1] == gridShelfNum)
                {
                    SetParentAndPosition(transform, nowParent);
                    isRaycastLocationValid = true;
                    return;
                }
                if (DataManager.instance.dicInsItem[gridShelfNum] != null)
                {
                    SetParentAndPosition(transform, nowParent);
                    isRaycastLocationValid = true;
                }
                else
                {
                    DisposeAction.instance.ChangePosition(ShelfNum, this.gameObject, gridShelfNum);
                }
            }
            //交换
            else if (go.tag.Equals("PlayerPetItem"))
            {
                // Swap case: the source shelf comes from the pet's current parent and the target
                // shelf from the other pet's parent, and ChangePosition also receives the other
                // pet.
                int nowposshelfnum = int.Parse(transform.parent.name);
                int nshelfnum = int.Parse(go.transform.parent.name);
                if (DisposeAction.instance.useInt[0] == nshelfnum || DisposeAction.instance.useInt[1] == nshelfnum)
                {
                    SetParentAndPosition(transform, nowParent);
                    isRaycastLocationValid = true;
                    return;
                }
                if (DataManager.instance.CurRole.step == 4)
                {
                    WindowManager.GetInstance().Get<UIFrontGuide>().Init(5);
                }
                DisposeAction.instance.ChangePosition(nowposshelfnum, this.gameObject, nshelfnum, go);
            }
            else
            {
                SetParentAndPosition(transform, nowParent);
            }
        }
        else
        {
            SetParentAndPosition(transform, nowParent);
        }
        isRaycastLocationValid = true;
    }
    void SetParentAndPosition(Transform child, Transform parent)
    {
        // Resets the scale of this pet rather than of child; every caller passes transform, so
        // both are the same object.
        transform.localScale = Vector3.one * 110;
        child.SetParent(parent);
        child.DOMove(parent.position, 0.1f);
    }


    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // The screen point and camera are ignored, so the whole pet is either hit or missed at
        // once.
        return isRaycastLocationValid;
    }

}
