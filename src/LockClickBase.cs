/*
 * Collects clicked trigger indices as a digit string and compares it with m_Key once it is at
 * least as long. A match opens the lock; a mismatch clears the entry and blinks every trigger
 * grey.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockClickBase : LockBase
{
    public string m_Key;
    private string m_MyKey;
    public override void Btn_TriggerClick(int index)
    {
        // Adding an int appends its decimal digits, so index 12 adds two characters. The first
        // click starts from null, which concatenates as empty.
        m_MyKey += index;
        if (m_MyKey.Length >= m_Key.Length)
        {
            if (m_Key == m_MyKey)
            {
                LockOpen();
            }
            else
            {
                m_MyKey = string.Empty;
                for (int i = 0; i < m_Triggers.Length; i++)
                {
                    m_Triggers[i].raycastTarget = false;
                    int triggerIndex = i;
                    // Four yoyo loops of 0.1 seconds blink grey twice and end on the start colour;
                    // clicks stay off until the blink finishes.
                    m_Triggers[i].DOColor(Color.grey, 0.1f).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
                    {
                        m_Triggers[triggerIndex].raycastTarget = true;
                    });
                }                
            }
        }       
    }
}
