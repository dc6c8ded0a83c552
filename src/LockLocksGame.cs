/*
 * Models a combination lock made of sliders. Each slider holds a direction code 0 to 3 in m_key,
 * which is compared with m_Truekey. Trigger clicks come in pairs per slider: index 2n steps slider
 * n forward and 2n+1 steps it back, and the child order of slider[n] is rotated to match. After
 * every click the codes are checked, and the lock opens on a full match.
 */
using UnityEngine;

public class LockLocksGame : LockBase
{
    public int[] m_key;
    public int[] m_Truekey; //配置面板设置   0 =上  1=右  2=下  3=左
    public Transform[] slider;

    /// <summary>
    /// Moving child 0 to the end rotates the slider's children one way, and moving child 3 to the
    /// front rotates them the other way. The code follows with +1 or -1 mod 4: code 3 plus one
    /// gives 0, and code 0 minus one gives 3. An index above 9 rotates nothing but still runs the
    /// check.
    /// </summary>
    public override void Btn_TriggerClick(int index)
    {
        if (index == 0)
        {
            // This is the forward step for slider 0. A code outside 0 to 3 stays unchanged.
            slider[0].GetChild(0).SetAsLastSibling();
            if (m_key[0] == 0)
            {
                m_key[0] = 1;
            }
            else if (m_key[0] == 1)
            {
                m_key[0] = 2;
            }
            else if (m_key[0] == 2)
            {
                m_key[0] = 3;
            }
            else if (m_key[0] == 3)
            {
                m_key[0] = 0;
            }

        }
        else if (index == 1)
        {
            // This is the backward step. It needs at least four children on the slider.
            slider[0].GetChild(3).SetAsFirstSibling();
            if (m_key[0] == 0)
            {
                m_key[0] = 3;
            }
            else if (m_key[0] == 1)
            {
                m_key[0] = 0;
            }
            else if (m_key[0] == 2)
            {
                m_key[0] = 1;
            }
            else if (m_key[0] == 3)
            {
                m_key[0] = 2;
            }
        }
        else if (index == 2)
        {
            // Slider 1 uses the same pair of steps with indices 2 and 3. Slider 2 uses 4 and 5,
            // slider 3 uses 6 and 7, and slider 4 uses 8 and 9.
            slider[1].GetChild(0).SetAsLastSibling();
            if (m_key[1] == 0)
            {
                m_key[1] = 1;
            }
            else if (m_key[1] == 1)
            {
                m_key[1] = 2;
            }
            else if (m_key[1] == 2)
            {
                m_key[1] = 3;
            }
            else if (m_key[1] == 3)
            {
                m_key[1] = 0;
            }
        }
        else if (index == 3)
        {
            slider[1].GetChild(3).SetAsFirstSibling();
            if (m_key[1] == 0)
            {
                m_key[1] = 3;
            }
            else if (m_key[1] == 1)
            {
                m_key[1] = 0;
            }
            else if (m_key[1] == 2)
            {
                m_key[1] = 1;
            }
            else if (m_key[1] == 3)
            {
                m_key[1] = 2;
            }
        }
        else if (index == 4)
        {
            slider[2].GetChild(0).SetAsLastSibling();
            if (m_key[2] == 0)
            {
                m_key[2] = 1;
            }
            else if (m_key[2] == 1)
            {
                m_key[2] = 2;
            }
            else if (m_key[2] == 2)
            {
                m_key[2] = 3;
            }
            else if (m_key[2] == 3)
            {
                m_key[2] = 0;
            }
        }
        else if (index == 5)
        {
            slider[2].GetChild(3).SetAsFirstSibling();
            if (m_key[2] == 0)
            {
                m_key[2] = 3;
            }
            else if (m_key[2] == 1)
            {
                m_key[2] = 0;
            }
            else if (m_key[2] == 2)
            {
                m_key[2] = 1;
            }
            else if (m_key[2] == 3)
            {
                m_key[2] = 2;
            }
        }
        else if (index == 6)
        {
            slider[3].GetChild(0).SetAsLastSibling();
            if (m_key[3] == 0)
            {
                m_key[3] = 1;
            }
            else if (m_key[3] == 1)
            {
                m_key[3] = 2;
            }
            else if (m_key[3] == 2)
            {
                m_key[3] = 3;
            }
            else if (m_key[3] == 3)
            {
                m_key[3] = 0;
            }
        }
        else if (index == 7)
        {
            slider[3].GetChild(3).SetAsFirstSibling();
            if (m_key[3] == 0)
            {
                m_key[3] = 3;
            }
            else if (m_key[3] == 1)
            {
                m_key[3] = 0;
            }
            else if (m_key[3] == 2)
            {
                m_key[3] = 1;
            }
            else if (m_key[3] == 3)
            {
                m_key[3] = 2;
            }
        }
        else if (index == 8)
        {
            slider[4].GetChild(0).SetAsLastSibling();
            if (m_key[4] == 0)
            {
                m_key[4] = 1;
            }
            else if (m_key[4] == 1)
            {
                m_key[4] = 2;
            }
            else if (m_key[4] == 2)
            {
                m_key[4] = 3;
            }
            else if (m_key[4] == 3)
            {
                m_key[4] = 0;
            }
        }
        else if (index == 9)
        {
            slider[4].GetChild(3).SetAsFirstSibling();
            if (m_key[4] == 0)
            {
                m_key[4] = 3;
            }
            else if (m_key[4] == 1)
            {
                m_key[4] = 0;
            }
            else if (m_key[4] == 2)
            {
                m_key[4] = 1;
            }
            else if (m_key[4] == 3)
            {
                m_key[4] = 2;
            }
        }
        // Compares only the first m_Truekey.Length codes, so m_key must be at least that long. Any
        // codes beyond that length don't affect opening.
        for (int i = 0; i < m_Truekey.Length; i++)
        {
            if (m_key[i] != m_Truekey[i])
            {
                return;
            }
        }
        LockOpen();
    }
}
