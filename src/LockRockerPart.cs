/*
 * Drives a knob across a grid of m_RowCount by m_ColCount cells spaced m_OffsetDis apart. Dragging
 * locks to one axis once it passes a small threshold. On release the knob either tweens back to
 * its cell or steps to the neighbouring cell, and the new cell number goes to m_Lock together with
 * the tween. m_RegionPos holds the current cell's position and CalculateMinMax derives the drag
 * limits from it, so the two must change together.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockRockerPart : DragBase
{
    public LockRocker m_Lock;
    public int m_RowCount = 3;
    public int m_ColCount = 3;
    public int m_OffsetDis = 100;
    internal Image m_Trigger;
    
    public int m_NowRowIndex = 1;
    public int m_NowColIndex = 1;
    private float m_MinMoveDis;

    private float m_MoveSpeed;

    private int m_DefaultRowIndex;
    private int m_DefaultColIndex;
    protected Vector2 m_DefaultPos;
    private Vector2 m_RegionPos;

    public override void Init()
    {
        base.Init();
        // Speed is twice the cell spacing per second, so a full step takes 0.5 s. The threshold is
        // 15% of a step, which is 15 units at the default spacing of 100.
        m_MoveSpeed = m_OffsetDis * 2;

        m_MinMoveDis = m_OffsetDis * 0.15f;

        m_RegionPos = m_DefaultPos = m_trans.anchoredPosition;
        m_DefaultRowIndex = m_NowRowIndex;
        m_DefaultColIndex = m_NowColIndex;
        m_Trigger = GetComponent<Image>();
        CalculateMinMax();
    }

    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        m_RegionPos = m_trans.anchoredPosition;
        // Raycasts stay off until the release tween completes, so a new drag cannot start
        // mid-move.
        m_Trigger.raycastTarget = false;
    }

    public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDrag(eventData);

        Vector2 Output = (m_NowPos - m_RegionPos);

        float xDiffer = Mathf.Abs(Output.x);
        float yDiffer = Mathf.Abs(Output.y);

        // Below the threshold the knob moves freely; beyond it the minor axis is pinned to the
        // cell's line.
        if (xDiffer > m_MinMoveDis || yDiffer > m_MinMoveDis)
        {
            if (xDiffer > yDiffer) { m_NowPos.y = m_RegionPos.y; }
            else { m_NowPos.x = m_RegionPos.x; }
        }

        m_trans.anchoredPosition = m_NowPos;
    }

    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Vector2 Output = (m_NowPos - m_RegionPos);

        float xDiffer = Mathf.Abs(Output.x);
        float yDiffer = Mathf.Abs(Output.y);

        if (xDiffer > yDiffer)
        {
            if (xDiffer < m_MinMoveDis)
            {
                m_trans.DOAnchorPos(m_RegionPos, xDiffer / m_MoveSpeed).OnComplete(()=> { m_Trigger.raycastTarget = true; });
                return;
            }

            if (Output.x > 0)
            {
                m_NowColIndex++;
                m_RegionPos.x += m_OffsetDis;
            }
            else
            {
                m_NowColIndex--;
                m_RegionPos.x -= m_OffsetDis;
            }

            // The tween covers only the distance left: with a spacing of 100 and 40 already
            // dragged, it takes 60 / 200 = 0.3 s.
            Tweener m_Tweener = m_trans.DOAnchorPos(m_RegionPos, (m_OffsetDis- xDiffer) / m_MoveSpeed).OnComplete(() => { m_Trigger.raycastTarget = true; });
            CalculateMinMax();
            // Cells are numbered row by row; on the default 3 by 3 grid the start cell at row 1,
            // column 1 gives 4.
            int My_Key = m_NowColIndex + m_NowRowIndex * m_ColCount;
            Debug.Log(My_Key);
            m_Lock.AddMyKey(My_Key, m_Tweener);
        }
        else
        {
            if (yDiffer < m_MinMoveDis)
            {
                m_trans.DOAnchorPos(m_RegionPos, yDiffer / m_MoveSpeed).OnComplete(() => { m_Trigger.raycastTarget = true; });
                return;
            }

            // An upward drag lowers the row index, so rows count from the top.
            if (Output.y > 0)
            {
                m_NowRowIndex--;
                m_RegionPos.y += m_OffsetDis;
            }
            else
            {
                m_NowRowIndex++;
                m_RegionPos.y -= m_OffsetDis;
            }
            

            Tweener m_Tweener = m_trans.DOAnchorPos(m_RegionPos, (m_OffsetDis- yDiffer) / m_MoveSpeed).OnComplete(() => { m_Trigger.raycastTarget = true; });
            CalculateMinMax();
            int My_Key = m_NowColIndex + m_NowRowIndex * m_ColCount;
            Debug.Log(My_Key);
            m_Lock.AddMyKey(My_Key,m_Tweener);
        }
    }

    public void ResetRocker()
    {
        m_Trigger.raycastTarget = true;
        m_NowColIndex = m_DefaultColIndex;
        m_NowRowIndex = m_DefaultRowIndex;
        m_trans.anchoredPosition = m_RegionPos = m_DefaultPos;
        CalculateMinMax();
    }

    /// <summary>
    /// The limits reach one step toward each neighbour that exists. At column 0, m_Min.x stays at
    /// the cell, and because rows run downward, a row above 0 raises m_Max.y.
    /// </summary>
    private void CalculateMinMax()
    {
        m_Max = m_Min = m_RegionPos;

        if (m_NowColIndex < m_ColCount - 1)
        { m_Max.x += m_OffsetDis; }

        if (m_NowColIndex > 0)
        { m_Min.x -= m_OffsetDis; }

        if (m_NowRowIndex < m_RowCount - 1)
        { m_Min.y -= m_OffsetDis; }

        if (m_NowRowIndex > 0)
        { m_Max.y += m_OffsetDis; }
    }
}
