/*
 * Joystick handle that snaps between the cells of an m_RowCount by m_ColCount grid spaced
 * m_OffsetDis apart. While dragging, it locks to one axis once moved far enough. On release it
 * either tweens back to its cell or moves one cell in the drag direction, updates its row and
 * column, and passes the cell key with the tween to m_Lock.AddMyKey. CalculateMinMax keeps the
 * inherited m_Min and m_Max bounds around the current cell, and ResetRocker returns to the state
 * captured in Init.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//遥杆
public class RockerPart : DragBase
{

    //行数与列数
    public int m_RowCount=3, m_ColCount=3;
    //偏移距离
    public int m_OffsetDis=100;
    /// <summary>
    /// Row 0 is the top row: dragging up lowers the row index.
    /// </summary>
    public int m_NowRowIndex=1, m_NowColIndex=1;
    public LockRockerBase m_Lock;
    private float m_MinMoveDis;
    private float m_MoveSpeed;
    private int m_DefaultRowIndex, m_DefaultColIndex;
    protected Vector2 m_DefaultPos;
    private Vector2 m_RegionPos;

    internal Image m_Trigger;

    public override void Init()
    {
        base.Init();
        //计算移动速度
        m_MoveSpeed = m_OffsetDis * 2;
        //计算最小响应距离
        m_MinMoveDis = m_OffsetDis * 0.15f;
        m_RegionPos = m_DefaultPos = m_trans.anchoredPosition;
        m_DefaultRowIndex = m_NowRowIndex;
        m_DefaultColIndex = m_NowColIndex;
        m_Trigger = GetComponent<Image>();
        //计算上下左右的偏移量
        CalculateMinMax();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        m_RegionPos = m_trans.anchoredPosition;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Vector2 dis = m_NowPos - m_RegionPos;
        float x = Mathf.Abs(dis.x);
        float y = Mathf.Abs(dis.y);
        // Under the threshold the handle follows the pointer freely; past it, the weaker axis is
        // pinned to the cell position so movement stays horizontal or vertical.
        if ((x > m_MinMoveDis || y > m_MinMoveDis))
        {
            if (x > y)
            {
                m_NowPos.y = m_RegionPos.y;
            }
            else
            {
                m_NowPos.x = m_RegionPos.x;
            }
        }
        m_trans.anchoredPosition = m_NowPos;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        Vector2 dis = m_NowPos - m_RegionPos;
        float x = Mathf.Abs(dis.x);
        float y = Mathf.Abs(dis.y);
        // A tie between the axes falls to the vertical branch.
        if (x > y)
        {
            if (x < m_MinMoveDis)
            {
                // Each tween here re-enables raycasts on the handle once it settles.
                m_trans.DOAnchorPos(m_RegionPos, x / m_MoveSpeed).OnComplete(() =>
                {
                    m_Trigger.raycastTarget = true;
                });
            }
            else
            {
                if (dis.x > 0)
                {
                    m_NowColIndex++;
                    m_RegionPos.x += m_OffsetDis;
                }
                else
                {
                    m_NowColIndex--;
                    m_RegionPos.x -= m_OffsetDis;
                }
                // Only the remaining distance is tweened: offset 100, dragged 60 and speed 200
                // give 40/200 = 0.2 s.
                Tweener tweenRocker = m_trans.DOAnchorPos(m_RegionPos, (m_OffsetDis - x) / m_MoveSpeed).OnComplete(() =>
                {
                    m_Trigger.raycastTarget = true;
                });
                CalculateMinMax();
                // Row-major cell number: row 1, column 2 in a 3-column grid gives 5.
                int key = m_NowColIndex + m_NowRowIndex * m_ColCount;
                Debug.Log(key);
                m_Lock.AddMyKey(key, tweenRocker);
            }
        }
        else
        {
            if (y < m_MinMoveDis)
            {
                m_trans.DOAnchorPos(m_RegionPos, y / m_MoveSpeed).OnComplete(() =>
                {
                    m_Trigger.raycastTarget = true;
                });
            }
            else
            {
                if (dis.y > 0)
                {
                    m_NowRowIndex--;
                    m_RegionPos.y += m_OffsetDis;
                }
                else
                {
                    m_NowRowIndex++;
                    m_RegionPos.y -= m_OffsetDis;
                }
                Tweener tweenRocker = m_trans.DOAnchorPos(m_RegionPos, (m_OffsetDis - y) / m_MoveSpeed).OnComplete(() =>
                {
                    m_Trigger.raycastTarget = true;
                });
                CalculateMinMax();
                int key = m_NowColIndex + m_NowRowIndex * m_ColCount;
                m_Lock.AddMyKey(key, tweenRocker);
            }
        }
    }

    public void ResetRocker()
    {
        m_NowColIndex = m_DefaultColIndex;
        m_NowRowIndex = m_DefaultRowIndex;
        m_trans.anchoredPosition = m_RegionPos = m_DefaultPos;
        CalculateMinMax();
    }

    /// <summary>
    /// Bounds extend one step only toward cells that exist: at column 0, m_Min.x stays at the cell,
    /// and because y grows upward, a lower row extends m_Min.y.
    /// </summary>
    private void CalculateMinMax()
    {
        m_Max = m_Min = m_RegionPos;
        if (m_NowColIndex < m_ColCount - 1)
        {
            m_Max.x += m_OffsetDis;
        }
        if(m_NowColIndex > 0)
        {
            m_Min.x -= m_OffsetDis;
        }
        if(m_NowRowIndex < m_RowCount - 1)
        {
            m_Min.y -= m_OffsetDis;
        }
        if(m_NowRowIndex > 0)
        {
            m_Max.y += m_OffsetDis;
        }
    }
}
