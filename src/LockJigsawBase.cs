/*
 * Runs a jigsaw lock. On Start it links each trigger's piece to this lock. Dragging moves a piece
 * at a reduced rate inside that piece's bounds. On release, a piece counts as placed when it lies
 * within m_Tolerance of its target on both axes. Once every piece is placed, the lock opens and
 * all pieces jump to their exact targets.
 */
using UnityEngine;

public class LockJigsawBase : LockBase
{
    public float m_Tolerance;     //容差
    //当前操作trans
    private RectTransform m_DragItemTrans;
    //初始Pos
    private Vector2[] beginPos = new Vector2[7];

    private void Start()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].GetComponent<LockJigsawDragItem>().Init(this);
        }
        for(int i = 0; i < beginPos.Length; i++)
        {
            beginPos[i] = m_Triggers[i].rectTransform.position;
        }
    }
    public void DragBegin(LockJigsawDragItem Item)
    {
        m_DragItemTrans = Item.GetComponent<RectTransform>();
        // Moves the dragged piece to the end of its siblings so it draws above them.
        m_DragItemTrans.SetAsLastSibling();
        
    }
    public void DragMove(LockJigsawDragItem Item, Vector2 Delta)
    {
        // The piece moves 1/1.4 of the pointer delta, so a 14-unit pointer move shifts it 10 units
        // before clamping.
        m_DragItemTrans.anchoredPosition += Delta / 1.4f;
        Vector2 v2 = m_DragItemTrans.anchoredPosition;
        v2.x = Mathf.Clamp(v2.x, Item.m_MinPos.x, Item.m_MaxPos.x);
        v2.y = Mathf.Clamp(v2.y, Item.m_MinPos.y, Item.m_MaxPos.y);
        m_DragItemTrans.anchoredPosition = v2;
    }
    public void DragEnd(LockJigsawDragItem Item)
    {
        //判断是否到达目标位置
        Vector2 offset = m_DragItemTrans.anchoredPosition - Item.m_TargetPos;
        // The tolerance is checked per axis, which makes a square around the target. With
        // m_Tolerance 5, an offset of (4,-5) passes and (6,0) fails.
        if (Mathf.Abs(offset.x) <= m_Tolerance && Mathf.Abs(offset.y) <= m_Tolerance)
        {
            Item.isTruePos = true;
            // Every release checks all pieces again. A piece dragged away later loses its flag, so
            // the lock opens only when all pieces are placed at the same time.
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                if (!m_Triggers[i].GetComponent<LockJigsawDragItem>().isTruePos)
                {
                    return;
                }
            }
            LockOpen();
        }
        else
        {
            Item.isTruePos = false;
        }
    }

    //打开的时候让位置到达指定位置
    public override void LockOpen()
    {
        base.LockOpen();
        for(int i = 0; i < 7; i++)
        {
            m_Triggers[i].rectTransform.anchoredPosition = m_Triggers[i].GetComponent<LockJigsawDragItem>().m_TargetPos;
        }
    }
}
