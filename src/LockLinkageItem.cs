/*
 * Describes one piece by grid cell, size and type, plus drag bounds. It passes begin, move and end
 * of a UI drag, with the pointer delta while moving, to the LockClickLinkage given in Init, which
 * must run before any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LockLinkageItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    //横纵坐标起始于左下角
    public int m_PosX;
    public int m_PosY;
    //item的横纵长度
    public int m_SizeX = 1;
    public int m_SizeY = 1;
    //item的类型
    public int m_Type;
    //最大坐标
    public Vector2 m_MaxPos = new Vector2(265, 265);
    //最小坐标
    public Vector2 m_MinPos = new Vector2(-265, -265);
    //lock类
    private LockClickLinkage m_Lock;

    public void Init(LockClickLinkage Lock)
    {
        m_Lock = Lock;
    }
	public void OnBeginDrag (PointerEventData eventData)
	{
		m_Lock.DragBegin(this);
	}
	public void OnDrag (PointerEventData eventData)
	{
		m_Lock.DragMove(this, eventData.delta);
	}
	public void OnEndDrag (PointerEventData eventData)
	{
		m_Lock.DragEnd(this);
	}
}
