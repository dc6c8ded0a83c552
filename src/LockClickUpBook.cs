/*
 * Book-chain lock. Each pick must link to the one before: its sign in m_BookSign has to start with
 * the last character of the previous pick's sign. Each accepted pick rises, cannot be clicked
 * again, and appends its index to m_MyKey. A broken link drops all books back and clears the
 * chain. When m_MyKey equals m_Key, every book drops and the lock opens.
 */
using Ease;
using UnityEngine;
using TMPro;
using DG.Tweening;

public class LockClickUpBook :LockBase
{
    public string m_Key;
    string m_MyKey;
    string[] m_BookSign = {"26", "15", "0", "84", "91", "79", "68", "57", "37","70", "43"};
    /// <summary>
    /// -1 means there is no previous pick, so the first click skips the link check.
    /// </summary>
    int m_LastSelect = -1;
    public override void Btn_TriggerClick(int index)
    {
        if(m_LastSelect != -1)
        {
            string s = m_BookSign[m_LastSelect][m_BookSign[m_LastSelect].Length - 1].ToString();
            if (!m_BookSign[index].StartsWith(s))
            {

                for (int i = 0; i < m_Triggers.Length; i++)
                {
                    int k = i;
                    m_Triggers[i].raycastTarget = false;
                    m_Triggers[i].rectTransform.DOComplete();
                    m_Triggers[i].transform.DOLocalMoveY(-140f, 0.5f).OnComplete(() =>
                    {
                        m_Triggers[k].raycastTarget = true;
                    });
                }
                m_MyKey = string.Empty;
                m_LastSelect = -1;
                return;
            }
        }
        m_LastSelect = index;
        // Indices are appended as decimal text, so index 10 adds two characters to the entry.
        m_MyKey += index;
        m_Triggers[index].raycastTarget = false;
        m_Triggers[index].transform.DOLocalMoveY(-80f, 0.5f);
        if (m_Key.Equals(m_MyKey))
        {
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_Triggers[i].transform.DOLocalMoveY(-140f, 0.5f);
            }
            LockOpen();
        }
    }
}
