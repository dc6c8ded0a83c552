/*
 * Three-pattern button lock. Each click appends the pressed index as a digit and flashes that
 * index's light. Once the entry is as long as the first pattern, it is compared with all three
 * patterns in m_Key. A match plays that pattern's tween, marks it done in isActive and clears the
 * entry. The lock opens only after all three patterns are done, in any order. A miss clears the
 * entry and flashes every trigger grey, with clicks blocked until the flash ends.
 */
using Ease;
using UnityEngine;
using DG.Tweening;
using static DG.Tweening.DOTweenAnimation;
using UnityEngine.UI;

public class LockClickMClick : LockBase
{
    public string[] m_Key;
    string m_MyKey;
    public Image[] light;
    public DOTweenAnimation[] doPlay;
    /// <summary>
    /// One flag per pattern. The lock opens only when all three are true, so the size must match
    /// m_Key and doPlay.
    /// </summary>
    bool[] isActive = { false, false, false };
    public override void Btn_TriggerClick(int index)
    {
        m_MyKey += index;
        // Finishes any running tween on this light first, so rapid clicks restart the fade instead
        // of stacking.
        light[index].DOComplete();
        light[index].DOFade(1, 0.1f).SetLoops(2, LoopType.Yoyo);
        // Only m_Key[0]'s length decides when to compare. For example, with m_Key[0] "012", the
        // test runs on the third click whichever pattern is being entered.
        if (m_MyKey.Length >= m_Key[0].Length)
        {
            if (m_Key[0] == m_MyKey)
            {
                doPlay[0].DOPlay();
                isActive[0] = true;
                m_MyKey = string.Empty;
                for (int i = 0; i < isActive.Length; i++)
                {
                    if (!isActive[i])
                        return;
                }
                LockOpen();
            }
            else if (m_Key[1] == m_MyKey)
            {
                doPlay[1].DOPlay();
                isActive[1] = true;
                m_MyKey = string.Empty;
                for (int i = 0; i < isActive.Length; i++)
                {
                    if (!isActive[i])
                        return;
                }
                LockOpen();
            }
            else if (m_Key[2] == m_MyKey)
            {
                doPlay[2].DOPlay();
                isActive[2] = true;
                m_MyKey = string.Empty;
                for (int i = 0; i < isActive.Length; i++)
                {
                    if (!isActive[i])
                        return;
                }
                LockOpen();
            }
            else
            {
                m_MyKey = string.Empty;
                for (int i = 0; i < m_Triggers.Length; i++)
                {
                    m_Triggers[i].raycastTarget = false;
                    int k = i;

                    m_Triggers[i].DOColor(Color.grey, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                    {
                        m_Triggers[k].raycastTarget = true;
                    });
                }
            }
        }
    }

}
