/*
 * Runs a lock where slots in m_key hold pieces (0 is empty, 1 to 6 a piece drawn with
 * m_Sprites[value - 1]) that move into empty slots along the links in m_PointNextIndex. The first
 * click selects a slot with a piece. A later click on another piece changes the selection, and a
 * click on an empty slot linked from the selected one swaps the two values and carries the
 * selection along. After every click the layout is compared with m_Truekey, and the lock opens on
 * a full match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockClickArrow : LockBase
{
    public int[] m_key;
    public int[] m_Truekey;
    public LockClickPoint[] m_PointNextIndex;
    private int MidKey;

    public Sprite[] m_Sprites;

    /// <summary>
    /// Index of the selected slot, or -1 until something is chosen.
    /// </summary>
    private int m_BeforeSelect = -1;

    protected override void CloseInit()
    {
        base.CloseInit();
        SetSprite();
    }

    public override void Btn_TriggerClick(int index)
    {
        if (m_BeforeSelect == -1)
        {
            // Only a slot with a positive value can be the first selection.
            if (m_key[index] > 0)
            {
                m_BeforeSelect = index;
            }
        }
        else
        {
            if (m_key[index] != 0)
            {
                m_BeforeSelect = index;
            }
            else if (m_key[index] == 0)
            {
                // The empty slot must appear in the selected slot's NextIndex list; otherwise the
                // click changes nothing.
                for (int i = 0; i < m_PointNextIndex[m_BeforeSelect].NextIndex.Length; i++)
                {
                    if (index == m_PointNextIndex[m_BeforeSelect].NextIndex[i])
                    {
                        MidKey = m_key[index];
                        m_key[index] = m_key[m_BeforeSelect];
                        m_key[m_BeforeSelect] = MidKey;
                        m_BeforeSelect = index;

                    }
                }
            }
            SetSprite();
        }

        // Compares only the first m_Truekey.Length slots, and runs even on clicks that only
        // select.
        for (int i = 0; i < m_Truekey.Length; i++)
        {
            if (m_key[i] != m_Truekey[i])
            {
                return;
            }
        }
        LockOpen();
    }

    /// <summary>
    /// Hides empty slots and shows values 1 to 6 with sprites 0 to 5; any other value leaves its
    /// image unchanged.
    /// </summary>
    private void SetSprite()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            if (m_key[i] == 0)
            {
                m_Triggers[i].InVisiable();
            }
            else if (m_key[i] == 1)
            {
                m_Triggers[i].sprite = m_Sprites[0];
                m_Triggers[i].Visiable();
            }
            else if (m_key[i] == 2)
            {
                m_Triggers[i].sprite = m_Sprites[1];
                m_Triggers[i].Visiable();
            }
            else if (m_key[i] == 3)
            {
                m_Triggers[i].sprite = m_Sprites[2];
                m_Triggers[i].Visiable();
            }
            else if (m_key[i] == 4)
            {
                m_Triggers[i].sprite = m_Sprites[3];
                m_Triggers[i].Visiable();
            } 
            else if (m_key[i] == 5)
            {
                m_Triggers[i].sprite = m_Sprites[4];
                m_Triggers[i].Visiable();
            } else if (m_key[i] == 6)
            {
                m_Triggers[i].sprite = m_Sprites[5];
                m_Triggers[i].Visiable();
            }
            
        }
    }
}
