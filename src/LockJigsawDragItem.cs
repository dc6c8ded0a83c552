/*
 * Holds one jigsaw piece's drag bounds, target and placed flag, and passes its UI drag events to
 * the LockJigsawBase from Init. That lock clamps the piece, compares it with m_TargetPos on
 * release and sets isTruePos.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LockJigsawDragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    //最大坐标
    public Vector2 m_MaxPos = new Vector2(265, 265);
    //最小坐标
    public Vector2 m_MinPos = new Vector2(-265, -265);
    //目标坐标
    public Vector2 m_TargetPos;
    //判断是否到达了目标位置
    public bool isTruePos = false;
    //lock类
    private LockJigsawBase m_Lock;

    public void Init(LockJigsawBase Lock)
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
