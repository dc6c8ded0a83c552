/*
 * Selection lock. Clicking a trigger toggles it in or out of the chosen set, tinting it grey or
 * back to a transparent tint. When NeedClick triggers are chosen, each choice is checked for
 * membership in m_Key, in any order. If all are members the lock opens; otherwise the set clears
 * and all triggers flash.
 */
using Ease;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LockClickOrder : LockBase
{
    public int NeedClick;
    Color blue = new Color(0.73f, 0.79f, 0.835f, 0f);
    int clickNumber = 0;
    public List<int> m_Key;
    List<int> m_MyKey = new List<int>();
    int truenumber;
    public override void Btn_TriggerClick(int index)
    {

        // Restores the same components as the initializer before the color is used.
        blue.r = 0.73f;
        blue.g = 0.79f;
        blue.b = 0.835f;
        blue.a = 0;

        if (m_MyKey.Contains(index))
        {
            m_MyKey.Remove(index);
            m_Triggers[index].color = blue;
        }
        else
        {
            m_MyKey.Add(index);
            m_Triggers[index].color = Color.grey;
        }

        if (m_MyKey.Count >= NeedClick)
        {
            for (int i = 0; i < m_MyKey.Count; i++)
            {
                if (m_Key.Contains(m_MyKey[i]))
                {
                    truenumber++;
                }
            }
            // Example: NeedClick 3, chosen {2,5,7}, and m_Key holds 2 and 5 but not 7. truenumber
            // ends at 2, which is less than 3, so everything resets.
            if (truenumber >= m_MyKey.Count)
            {
                LockOpen();
            }
            else
            {
                m_MyKey.Clear();
                truenumber = 0;
                for (int i = 0; i < m_Triggers.Length; i++)
                {
                    m_Triggers[i].raycastTarget = false;
                    int k = i;
                    m_Triggers[i].color = blue;
                    // Four yoyo loops flash dark twice before input comes back.
                    m_Triggers[i].DOColor(Color.black, 0.1f).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
                    {
                        m_Triggers[k].raycastTarget = true;
                    });
                }
            }
        }
    }
}
