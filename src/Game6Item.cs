/*
 * A draggable piece that forwards the start, each move and the end of a drag to the M8Game6 given
 * to Init, passing the pointer delta on every move. Init must run before any drag, or the calls
 * hit a null field.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Game6Item : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public int m_Type = 2;
    public RectTransform rect;
    public int m_PosX;
    public int m_PosY;
    public int m_SizeX;
    public int m_SizeY;


    public int m_MoveType;

    [HideInInspector]
    public bool IsGetType;

    public LaserType m_Dir;

    /// <summary>
    ///如果该元素为反射镜则返回反射镜方向
    /// </summary>
    public LaserType GetDirection()
    {
        // Type 1 reports Left until IsGetType is set, then Down, and overwrites m_Dir; other types
        // return m_Dir as set in the inspector.
        if (m_Type == 1)
        {
            if (!IsGetType)
            {
                m_Dir = LaserType.Left;
            }
            else
            {
                m_Dir = LaserType.Down;
            }

        }
        return m_Dir;
    }

    private M8Game6 m_lock;

    public void Init(M8Game6 Lock)
    {
        m_lock = Lock;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lock.DragBegin(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_lock.DragMove(this, eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_lock.DragEnd(this);
    }
}
