/*
 * Melody lock. Each press is compared with the expected key at its position in m_TrueKey, and the
 * attempt is judged after m_TrueKey.Length presses. A full match opens the lock. Otherwise the
 * counters reset, every key-down image shows, and input stays blocked for one second until
 * HideImage undoes both.
 */
using Ease;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class LockClickPiano : LockBase
{
    public Image[] m_KeyDownImage;

    public int[] m_TrueKey;
    int IClickRithtTimes = 0;
    int IClickTimes = 0;
    public override void Btn_TriggerClick(int index)
    {
        // IClickTimes is the position in the melody, so wrong notes still move it forward.
        if (index == m_TrueKey[IClickTimes])
        {
            IClickRithtTimes++;
        }
        IClickTimes++;
        if (IClickTimes == m_TrueKey.Length && IClickRithtTimes == m_TrueKey.Length)
        {
            LockOpen();
        }
        else if (IClickTimes == m_TrueKey.Length)
        {
            IClickRithtTimes = 0;
            IClickTimes = 0;
            for (int i = 0; i < m_KeyDownImage.Length; i++)
            {
                m_KeyDownImage[i].enabled = true;
            }
            // Called by name after one second, so renaming HideImage breaks the delayed restore.
            Invoke("HideImage", 1);
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_Triggers[i].raycastTarget = false;

            }
        }
    }

    void HideImage()
    {
        for (int i = 0; i < m_KeyDownImage.Length; i++)
        {
            m_KeyDownImage[i].enabled = false;
        }
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].raycastTarget = true;

        }
    }
}
