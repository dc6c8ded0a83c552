/*
 * Dial lock: each click turns its trigger image one step of 360/m_MaxKey degrees and advances a
 * wrapping counter. The lock opens once every counter equals m_Key.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LockRotate : LockBase
{
    private RectTransform[] m_Trans;
    
    public int m_MaxKey;
    public int[] m_Key;

    private int[] m_MyKey;

    private float m_Power;

    protected override void CloseInit()
    {
        m_MyKey = new int[m_Key.Length];
        m_Trans = new RectTransform[m_Triggers.Length];
        // The step is negative so each turn is clockwise; m_MaxKey 8 gives -45 degrees, and
        // because m_MyKey starts at 0, the current orientation counts as step zero.
        m_Power = -360f / m_MaxKey;
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Trans[i] = m_Triggers[i].rectTransform;
        }
        base.CloseInit();
    }

    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[index] = (m_MyKey[index] + 1) % m_MaxKey;
        m_Trans[index].DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);

        for(int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }
}
