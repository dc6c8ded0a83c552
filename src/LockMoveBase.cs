/*
 * Slider lock: each trigger click moves its paired rect one m_Distance further along, wrapping
 * back to its start after m_MaxKey steps. The lock opens when every step count equals m_Key.
 * OpenInit shows the solved layout by offsetting each rect by its key, and CloseInit records the
 * current positions as step zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//锁物体的形态：整体的形态由物体的形态构成
public class LockMoveBase : LockBase
{
    //真实的移动的无法选择的物体
    public RectTransform[] m_MoveTrans;

    public int m_MaxKey;
    public int[] m_Key;
    //锁的界限
    public Vector2 m_Distance;

    private Vector2[] m_RegionPos;

    private int[] m_MyKey;

    protected override void OpenInit()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            //一开始是解锁的
            m_Triggers[i].raycastTarget = false;
            //根据配置修改位置
            Vector2 offset = m_Key[i] * m_Distance;
            m_MoveTrans[i].anchoredPosition += offset;
        }
        base.OpenInit();
    }

    protected override void CloseInit()
    {
        m_MyKey = new int[m_Key.Length];
        m_RegionPos = new Vector2[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            //保存初始位置
            m_RegionPos[i] = m_MoveTrans[i].anchoredPosition;
        }
        base.CloseInit();
    }

    public override void Btn_TriggerClick(int index)
    {
        // With m_MaxKey 3 the counts run 0, 1, 2, 0, and on the wrap the rect tweens back to its
        // recorded start.
        m_MyKey[index] = (m_MyKey[index] + 1) % m_MaxKey;
        //修改位置
        Vector2 offset = m_MyKey[index] * m_Distance;
        m_MoveTrans[index].DOAnchorPos(m_RegionPos[index] + offset, 0.1f);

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
