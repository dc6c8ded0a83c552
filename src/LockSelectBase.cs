/*
 * Multi-select lock. Clicking a trigger toggles its index in the selection and greys or whitens
 * it. It opens when the selection has as many entries as m_Key and each selected index is in
 * m_Key, in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LockSelectBase : LockBase
{
    public List<int> m_Key;
    private List<int> m_MyKey = new List<int>();

    protected override void OpenInit()
    {
        // Resets every trigger's colour to white; the selection list itself is not cleared here.
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].color = Color.white;
        }
        base.OpenInit();
    }

    public override void Btn_TriggerClick(int index)
    {
        if (m_MyKey.Contains(index))
        {
            m_MyKey.Remove(index);
            m_Triggers[index].color = Color.white;
        }
        else
        {
            m_MyKey.Add(index);
            m_Triggers[index].color = Color.grey;
        }

        // For example, with m_Key {1, 3}, selecting 3 then 1 opens the lock.
        if (m_MyKey.Count == m_Key.Count)
        {
            for (int i = 0; i < m_MyKey.Count; i++)
            {
                if (m_Key.Contains(m_MyKey[i]) == false)
                {
                    return;
                }
            }
            LockOpen();
        }
    }
}
