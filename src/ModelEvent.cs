/*
 * Adds a runtime animation event that calls EndEvent at the end of the Animator controller's
 * second clip, and EndEvent sets the "ispaishou" bool to false; on destroy, the events of every
 * clip in the controller are set to null.
 */
using UnityEngine;

public class ModelEvent : MonoBehaviour
{
    Animator animator;
    AnimationClip[] clips;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        clips = animator.runtimeAnimatorController.animationClips;

        // Index 1 is the controller's second clip, and passing its length as the time places the
        // event at the clip's end.
        AnimationClip animationClip = clips[1];
        AddAnimationEvent(animator, animationClip.name, "EndEvent", animationClip.length);

    }

    private void OnDestroy()
    {
        CleanAllEvent();
    }


    //开始帧执行的方法
    void StartEvent()
    {
        Debug.Log("开始播放动画");
    }

    void HalfEvent()
    {
        Debug.Log("动画播放了一半");
    }

    //结束帧执行的方法
    void EndEvent() 
    {
        animator.SetBool("ispaishou",false);
    }

    /// <summary>
    /// 动画器帧的添加函数
    /// </summary> 
    /// <param name="_animator">动画器上的动画控制器</param> 
    /// <param name="_clipName">动画状态的名字</param> 
    /// <param name="_eventFunctionName">要挂载的帧事件名称</param> 
    /// <param name="_time">在第几秒时添加事件，如果是已有的动画状态，时间不要超过动画片段的时间</param> 
	private void AddAnimationEvent(Animator _animator, string _clipName, string _eventFunctionName,float _time)
	{
		//获取当前动画机上的所有动画片段
		AnimationClip[] clips = _animator.runtimeAnimatorController.animationClips;
		for (int i = 0; i < clips.Length; i++)
		{
			// Only the first clip whose name matches gets the event; if no name matches, nothing
			// is added, though Rebind still runs.
			if (clips[i].name == _clipName) 
			{
				AnimationEvent aevent = new AnimationEvent();
				aevent.functionName = _eventFunctionName;
				aevent.time = _time;
				clips[i].AddEvent(aevent);
				break;
			}
		}
        //重新绑定动画事件, 不加此段代码, 添加新的动画事件会失效, 必须被引擎绑定
		_animator.Rebind();
	}

    void CleanAllEvent()
    {
        // This walks the clips array cached in Start, so every clip loses all of its events, not
        // only the one added in Start.
        for (int i = 0; i < clips.Length; i++)
        {
            clips[i].events = null;
        }
    }
}
