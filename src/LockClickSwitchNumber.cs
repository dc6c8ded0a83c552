/*
 * Digit-wheel lock. Trigger 0 moves the cursor number to the next digit, and triggers 1 and 2 step
 * the digit under the cursor up or down modulo m_MaxKey and update its text. When the cursor has
 * been moved six times, all digits are compared with m_Key. Any mismatch zeroes every digit and
 * returns the cursor to the first; a full match opens the lock.
 */
using Ease;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class LockClickSwitchNumber : LockBase
{
    public Text[] m_Texts;

    protected int[] m_MyKey;
    public int[] m_Key;
    int number;
    public int m_MaxKey = 10;
    protected override void CloseInit()
    {
        // The entry buffer is created here with one slot per key digit, so clicks rely on
        // CloseInit having run first.
        m_MyKey = new int[m_Key.Length];
        base.CloseInit();
    }
    public override void Btn_TriggerClick(int index)
    {
        if (index == 0)
        {
            if (number < 6)
            {
                ++number;
            }
            if (number >= 6)
            {
                for (int i = 0; i < m_MyKey.Length; i++)
                {
                    if (m_MyKey[i] != m_Key[i])
                    {

                        for (int j = 0; j < m_MyKey.Length; j++)
                        {
                            m_MyKey[j] = 0;
                            m_Texts[j].text = m_MyKey[j].ToString();
                        }
                        number = 0;
                        return;
                    }

                }
                LockOpen();
            }
        }
        else if (index == 1)
        {
            // Example with m_MaxKey 10: 9 becomes 10 % 10 = 0.
            m_MyKey[number] = (++m_MyKey[number]) % m_MaxKey;
            m_Texts[number].text = m_MyKey[number].ToString();
            
        }
        else if (index == 2)
        {
            // Zero wraps down to m_MaxKey - 1, for example 9, instead of going negative.
            if (m_MyKey[number] == 0)
            {
                m_MyKey[number] = m_MaxKey - 1;
                m_Texts[number].text = m_MyKey[number].ToString();
            }
            else
            {
                m_MyKey[number] = (--m_MyKey[number]) % m_MaxKey;
                m_Texts[number].text = m_MyKey[number].ToString();
            }
        }
    }
}
