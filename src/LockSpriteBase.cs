/*
 * Image-cycling lock. Each trigger shows one of m_Sprites, a click steps it to the next sprite
 * with wraparound, and the lock opens when every trigger's index equals m_Key.
 */
using UnityEngine;

public class LockSpriteBase : LockBase
{
    public Sprite[] m_Sprites;
    public int[] m_Key;
    private int[] m_MyKey;

    protected override void OpenInit()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            // When opened, the triggers show the key's sprites.
            m_Triggers[i].sprite = m_Sprites[m_Key[i]];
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
        // For example, with three sprites, index 2 wraps to 0.
        m_MyKey[index] = (++m_MyKey[index]) % m_Sprites.Length;
        m_Triggers[index].sprite = m_Sprites[m_MyKey[index]];
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }
}
