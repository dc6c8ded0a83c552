/*
 * Checks an entered code digit by digit against m_Key, and shows progress on Screen with
 * m_Sprites[Number], where Number counts the leading digits that match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockClickBase1 : LockBase
{
    public string m_Key;
    private string m_MyKey;

    public Image Screen;

    public Sprite[] m_Sprites;
    private int Number;

    public override void Btn_TriggerClick(int index)
    {
        m_MyKey += index;
        Number = 0;
        // Once the entry is longer than m_Key, clicks do nothing.
        if (m_MyKey.Length <= m_Key.Length)
        {
            for (int i = 0; i < m_MyKey.Length; i++)
            {

                // A wrong digit clears the entry and shows m_Sprites[0].
                if (m_MyKey[i] != m_Key[i])
                {
                    m_MyKey = string.Empty;
                    Number = 0;
                    Screen.sprite = m_Sprites[Number];
                    return;
                }

                Number++;

                // Five matching digits open the lock, and sprites 1 to 4 mark partial progress.
                // Example: with m_Key "31425", clicks 3, 1, 4 show m_Sprites[3].
                if (Number == 5)
                {
                    LockOpen();
                    return;
                }
                else if (Number < 5)
                {
                    Screen.sprite = m_Sprites[Number];
                }
                
            }
        }        
    }
}
