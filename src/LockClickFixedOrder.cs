/*
 * Opens when each button has been pressed exactly m_Key[i] times, and each button's presses are
 * finished before the next button starts. isClick marks the button whose run is in progress and
 * clickNumber counts presses per button. Breaking a run or overshooting a count calls ResetCount,
 * which flashes every trigger and then zeroes the counts.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 指定触发顺序
/// </summary>
public class LockClickFixedOrder : LockBase
{
    /// <summary>
    /// 钥匙
    /// </summary>
    public int[] m_Key;

    /// <summary>
    /// 记录点击数
    /// </summary>
    int[] clickNumber;

    /// <summary>
    /// 记录点击有效性
    /// </summary>
    bool[] isClick;
    protected override void CloseInit()
    {
        base.CloseInit();
        isClick = new bool[m_Key.Length];
        for (int i = 0; i < m_Key.Length; i++)
        {
            isClick[i] = false;
        }
        clickNumber = new int[m_Key.Length];
    }

    public override void Btn_TriggerClick(int index)
    {
        //改变该按钮的有效性
        if (!isClick[index])
        {
            // Starting a new button while another button's run is still open breaks the order, so
            // everything resets.
            for (int i = 0; i < clickNumber.Length; i++)
            {
                if (i == index)
                    continue;
                if (isClick[i])
                {
                    ResetCount();
                    return;
                }
            }
            isClick[index] = true;
            clickNumber[index] +=1;
        }
        else
        {
            clickNumber[index] += 1;
        }
        // Reaching the target closes the run, on the first press too, so that another button may
        // start. Pressing this button again later starts a new run and overshoots its count.
        if (clickNumber[index] == m_Key[index])
        {
            isClick[index] = false;
        }
        // After an overshoot the final check still runs, but the overshot count cannot match, so
        // the lock stays shut.
        if (clickNumber[index] > m_Key[index])
        {
            ResetCount();
        }
        for (int i = 0; i < m_Key.Length; i++)
        {
            if (clickNumber[i] != m_Key[i])
                return;
        }
        LockOpen();
    }
    void ResetCount()
    {
        for (int i = 0; i < clickNumber.Length; i++)
        {
            isClick[i] = false;
        }
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            //闪烁期间不可再触发
            m_Triggers[i].raycastTarget = false;
            int temp = i;
           
           
            // Each trigger is unclickable for four 0.1 s black flashes, and only the completion
            // callback zeroes its count. temp gives each callback its own index, so the loop
            // variable is not shared between closures.
            m_Triggers[i].DOColor( Color.black,0.1f).SetLoops(4,DG.Tweening.LoopType.Yoyo).OnComplete(() =>
            {
                clickNumber[temp] = 0;
                m_Triggers[temp].raycastTarget = true;
            });
         
           
        }
    }
}
