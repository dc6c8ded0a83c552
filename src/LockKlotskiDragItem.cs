/*
 * Holds one block's layout in grid cells (size, corner cell and move type) and its target
 * position. It passes its UI drag events, with the pointer delta while moving, to the
 * LockKlotskiBase given in Init. That lock reads these fields and rewrites m_PosX and m_PosY after
 * each snapped move. Init must run before any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LockKlotskiDragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //方块的长宽
    public int m_SizeX;
    public int m_SizeY;
    //目标坐标
    public Vector2 m_TargetPos;
    //左上角的坐标
    public int m_PosX;
    public int m_PosY;
    //移动的类型，横向=0；竖向=1；全向=2
    public int m_MoveType;
    //lock类
    private LockKlotskiBase m_Lock;

    public void Init(LockKlotskiBase Lock)
    {
        m_Lock = Lock;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_Lock.DragBegin(this);
    }
    public void OnDrag(PointerEventData eventData)
    {
        m_Lock.DragMove(this, eventData.delta);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        m_Lock.DragEnd(this);
    }
}
