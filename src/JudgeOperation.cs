/*
 * When both isRun.islock and isLock.islock are true, fires useRsult and fades liquid3 to full
 * alpha. When only isLock's flag is true, fades liquid3 in and back out once. DOComplete ends any
 * running tween first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class JudgeOperation : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent useRsult;

    public LockRotateUnlock isRun;

    public LockClickSwitch isLock;
    public UnityEngine.UI.Image liquid3;

    public void Judge()
    {
        if (isRun.islock && isLock.islock)
        {
            useRsult.Invoke();
            liquid3.DOComplete();
            liquid3.DOFade(1,0.5f);
        }
        else if (!isRun.islock && isLock.islock)
        {
            liquid3.DOComplete();
            liquid3.DOFade(1,0.5f).SetLoops(2,LoopType.Yoyo);
        }
    }
}
