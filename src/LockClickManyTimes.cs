/*
 * Three-stage click code. clickNumber selects whether the clicked indices are compared with m_Key,
 * m_Key1 or m_Key2. Each click appends its index as a digit, and the entry is compared only once
 * it reaches the current key's length, so a wrong entry shows up only at full length. A match
 * swaps objects in active and inactive and moves to the next stage. The third match opens the
 * lock. A miss clears the entry, keeps the same stage, and flashes the triggers black while their
 * clicks are blocked.
 */
using Ease;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockClickManyTimes : LockBase
{
    public string m_Key;
    public string m_Key1;
    public string m_Key2;
    string m_MyKey;
    /// <summary>
    /// Stage counter from 0 to 2. It only goes up, so a miss never sends the player back to an
    /// earlier stage.
    /// </summary>
    int clickNumber = 0;
    public GameObject[] active;
    public GameObject[] inactive;

    public override void Btn_TriggerClick(int index)
    {
        if (clickNumber == 0)
        {
            m_MyKey += index;
            if (m_MyKey.Length >= m_Key.Length)
            {
                if (m_Key == m_MyKey)
                {
                    // Stage 0 uses active[0], active[1] and inactive[0]. Stage 1 uses active[2],
                    // active[3] and inactive[1]. Stage 2 uses active[4] and inactive[2]. So the
                    // arrays need at least five and three entries.
                    active[0].SetActive(true);
                    active[1].SetActive(true);
                    inactive[0].SetActive(false);
                    clickNumber++;
                    m_MyKey = string.Empty;
                }
                else
                {
                    m_MyKey = string.Empty;
                    for (int i = 0; i < m_Triggers.Length; i++)
                    {
                        m_Triggers[i].raycastTarget = false;
                        // Copy of the loop index for the callback. A lambda capturing i would
                        // share one variable across the loop and read its final value.
                        int k = i;
                        // Two yoyo loops darken and then restore the color over 0.2 s. Raycasting
                        // comes back only when the tween completes.
                        m_Triggers[i].DOColor(Color.black, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        {
                            m_Triggers[k].raycastTarget = true;
                        });
                    }
                }
            }
            Debug.Log(m_MyKey);
        }
        else if (clickNumber == 1)
        {
            m_MyKey += index;
            if (m_MyKey.Length >= m_Key1.Length)
            {
                if (m_Key1 == m_MyKey)
                {
                    active[2].SetActive(true);
                    active[3].SetActive(true);
                    inactive[1].SetActive(false);
                    clickNumber++;
                    m_MyKey = string.Empty;
                }
                else
                {
                    m_MyKey = string.Empty;
                    for (int i = 0; i < m_Triggers.Length; i++)
                    {
                        m_Triggers[i].raycastTarget = false;
                        int k = i;
                        m_Triggers[i].DOColor(Color.black, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        {
                            m_Triggers[k].raycastTarget = true;
                        });
                    }
                }
            }
        }
        else if (clickNumber == 2)
        {
            m_MyKey += index;
            if (m_MyKey.Length >= m_Key2.Length)
            {
                if (m_Key2 == m_MyKey)
                {
                    active[4].SetActive(true);
                    inactive[2].SetActive(false);
                    LockOpen();
                }
                else
                {
                    m_MyKey = string.Empty;
                    for (int i = 0; i < m_Triggers.Length; i++)
                    {
                        m_Triggers[i].raycastTarget = false;
                        int k = i;
                        m_Triggers[i].DOColor(Color.black, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        {
                            m_Triggers[k].raycastTarget = true;
                        });
                    }
                }
            }
        }
        
    }
}
