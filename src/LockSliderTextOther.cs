/*
 * Digit-wheel variant where a click advances every digit except the clicked one, modulo m_MaxKey.
 * The lock opens when all digits equal m_Key, and opening also hides Skipbutton.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockSliderTextOther : LockBase
{
    public Text[] m_Texts;
    public int[] m_Key;
    protected int[] m_MyKey;
    public int m_MaxKey = 10;
    public GameObject Skipbutton;

    protected override void OpenInit()
    {
        for (int i = 0; i < m_Texts.Length; i++)
        {
            m_Texts[i].text = m_Key[i].ToString();
        }
        base.OpenInit();
    }

    protected override void CloseInit()
    {
        m_MyKey = new int[m_Key.Length];
        base.CloseInit();
    }

    public override void Btn_TriggerClick(int index)
    {
        // For example, digits 0, 0, 0 with index 1 clicked become 1, 0, 1.
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (i != index)
            {
                m_MyKey[i] = (++m_MyKey[i]) % m_MaxKey;
                m_Texts[i].text = m_MyKey[i].ToString();
            }
        }
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }

    /// <summary>
    /// Any call to LockOpen, not only a solved puzzle, also hides Skipbutton.
    /// </summary>
    public override void LockOpen()
    {
        base.LockOpen();
        Skipbutton.SetActive(false);
    }
}
