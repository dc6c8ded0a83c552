/*
 * Lets each trigger be dragged inside its own bounds and, when the lock opens, places every
 * trigger at its target position. Start hands this lock to every item before any drag.
 */
using UnityEngine;

public class LockLaserIntersect : LockBase
{
    private RectTransform m_DragItemTrans;
    private void Start()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].GetComponent<LockIntersectItem>().Init(this);
        }
    }

    public void DragBegin(LockIntersectItem Item)
    {
        m_DragItemTrans = Item.GetComponent<RectTransform>();
        m_DragItemTrans.SetAsLastSibling();
    }

    /// <summary>
    /// Scales pointer motion down by 1.4, so a 14-unit drag moves the item 10, then clamps it into
    /// the item's m_MinPos to m_MaxPos box. DragBegin must have stored the transform first.
    /// </summary>
    public void DragMove(LockIntersectItem Item,Vector2 Delta)
    {
        m_DragItemTrans.anchoredPosition += Delta / 1.4f;

        Vector2 vector = m_DragItemTrans.anchoredPosition;
        vector.x = Mathf.Clamp(vector.x, Item.m_MinPos.x, Item.m_MaxPos.x);
        vector.y = Mathf.Clamp(vector.y, Item.m_MinPos.y, Item.m_MaxPos.y);

        m_DragItemTrans.anchoredPosition = vector;
    }

    public void DragEnd(LockIntersectItem Item)
    {

    }

    public override void LockOpen()
    {
        base.LockOpen();
        
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].rectTransform.anchoredPosition = 
                m_Triggers[i].GetComponent<LockIntersectItem>().m_TargetPos;
        }
    }

    private void Intersection()
    {
        Vector2 point1 = new Vector2(0, 0);
        Vector2 point2 = new Vector2(3, 3);
        Vector2 point3 = new Vector2(0, 1);
        Vector2 point4 = new Vector2(1, 1);

        Debug.Log(Inter(point1, point2, point3, point4).ToString());
    }

    private float Cross(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        return (p2.x - p1.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p4.x - p3.x);
    }
    private float Area(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        return Cross(p1, p2, p1, p3);
    }
    private float fArea(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        return Mathf.Abs(Area(p1, p2, p3));
    }


    /// <summary>
    /// Weights p4 by p3's triangle area with line p1p2 and p3 by p4's, which gives where that line
    /// crosses p3p4. With the points in Intersection, a = 3 and b = 0, so the result is (1, 1).
    /// </summary>
    private Vector2 Inter(Vector2 p1,Vector2 p2,Vector2 p3,Vector2 p4)
    {
        float a = fArea(p1, p2, p3);
        float b = fArea(p1, p2, p4);
        return new Vector2((p4.x * a + p3.x * b) / (a + b), (p4.y * a + p3.y * b) / (a + b));
    }

}
