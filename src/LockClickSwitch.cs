/*
 * Two-lever lock. Clicking trigger 0 or 1 rotates it by m_Power degrees and appends its digit to
 * m_MyKey. Once both levers have been used and either one twice, the entry is checked as a prefix
 * of m_Key after every click. A mismatch turns both levers back to zero over one second with
 * clicks blocked, and clears everything. A full-length match opens the lock and sets islock.
 */
using Ease;
using UnityEngine;
using DG.Tweening;

public class LockClickSwitch : LockBase
{
    public string m_Key;
    string m_MyKey;
    public int m_Power;
    int clickleft = 0;
    int clickright = 0;
    public bool islock = false;
    public override void Btn_TriggerClick(int index)
    {
        if (index == 0)
        {
            m_MyKey += index;
            clickright += 1;

            m_Triggers[index].rectTransform.DORotate(new Vector3(0, 0, m_Power), 0.1f,RotateMode.LocalAxisAdd);
        }
        else if (index == 1)
        {
            m_MyKey += index;
            clickleft += 1;

            m_Triggers[index].rectTransform.DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);
        }

        // Example: m_Key "0101" and clicks 0, 1, 0 give "010", with clickright 2 and clickleft 1.
        // The prefix is checked and passes.
        if ((clickleft >= 2 && clickright >= 1) || (clickright >= 2 && clickleft >= 1))
        {
            for (int i = 0; i < m_MyKey.Length; i++)
            {
                if (m_MyKey[i] != m_Key[i])
                {
                    for (int j = 0; j < m_Triggers.Length; j++)
                    {
                        m_Triggers[j].raycastTarget = false;
                        // Finishes pending rotations first, so the reset tween starts from their
                        // end angle.
                        m_Triggers[j].rectTransform.DOComplete();
                        int k = j;
                        m_Triggers[j].rectTransform.DORotate(new Vector3(0, 0, 0), 1f).OnComplete(() => {
                            m_Triggers[k].raycastTarget = true;
                        });
                    }
                    m_MyKey = string.Empty;
                    clickleft = 0;
                    clickright = 0;
                    return;
                }

            }
        }

        // A correct entry longer than m_Key's length cannot happen here: any mismatch before that
        // point has already reset the entry.
        if (m_MyKey.Length >= m_Key.Length)
        {
            for (int i = 0; i < m_MyKey.Length; i++)
            {
                if (m_MyKey[i] != m_Key[i])
                {
                    return;
                }
            }
            LockOpen();

            islock = true;
            
        }
    }
}
