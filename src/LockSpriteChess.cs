/*
 * Grid lock built on LockSpriteChessItem cells. The first click on a cell marks it active, shows
 * it and has it refresh its four connecting lines; later clicks cycle its sprite and refresh the
 * lines again. The solution is checked only once ActiveNumber reaches m_Key.Length, and then every
 * sprite index must match m_Key.
 */
using UnityEngine;

public class LockSpriteChess : LockBase
{
    public Sprite[] m_Sprites;
    public int[] m_Key;
    private int[] m_MyKey;

    private bool[] isAcive;
    /// <summary>
    /// Number of activated cells; each cell adds at most one, because its flag is set on the first
    /// click.
    /// </summary>
    private int ActiveNumber = 0;

    protected override void CloseInit()
    {
        isAcive = new bool[m_Triggers.Length];
        m_MyKey = new int[m_Key.Length];
        base.CloseInit();
    }

    public override void Btn_TriggerClick(int index)
    {
        if (m_Triggers[index].GetComponent<LockSpriteChessItem>().isAcive == false)
        {
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isAcive = true;
            m_Triggers[index].Visiable();
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isup();
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isdown();
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isleft();
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isright();
            ActiveNumber++;
        }
        else
        {
            // Activation leaves the index at 0, so cycling starts from the second click on a cell.
            m_MyKey[index] = (++m_MyKey[index]) % m_Sprites.Length;
            m_Triggers[index].sprite = m_Sprites[m_MyKey[index]];
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isup();
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isdown();
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isleft();
            m_Triggers[index].GetComponent<LockSpriteChessItem>().isright();
        }

        // For example, with a four-entry key, nothing is checked until four cells have been
        // activated.
        if (ActiveNumber >= m_Key.Length)
        {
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
}
