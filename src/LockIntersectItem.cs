/*
 * Passes the begin, move and end of a UI drag on this object to the LockLaserIntersect given in
 * Init, along with itself and the pointer delta while moving. Init must run before any drag, since
 * every handler calls through m_Lock.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LockIntersectItem : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler {
    //最大坐标
    public Vector2 m_MaxPos = new Vector2(230, 230);
    //最小坐标
    public Vector2 m_MinPos = new Vector2(-210, -210);
    //lock类
    private LockLaserIntersect m_Lock;
    public Vector2 m_TargetPos;

    public void Init(LockLaserIntersect Lock)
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
