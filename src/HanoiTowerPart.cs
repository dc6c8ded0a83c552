/*
 * Lets a puzzle piece in a UI layout group be dragged, then hands it to m_Lock.ChargeMove when the
 * drag ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class HanoiTowerPart : DragBase
{
    public int m_ColIndex;

    public int m_Key;

    LayoutElement m_LayoutElement;

    public LockHanoiTowerBase m_Lock;

    new internal Image m_Trigger;

    public override void Init()
    {
        base.Init();
        m_LayoutElement = GetComponent<LayoutElement>();
        m_Trigger = GetComponent<Image>();
    }

    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // ignoreLayout frees the piece from its layout slot while dragged; OnEndDrag calls
        // ChargeMove before layout takes the piece back.
        m_LayoutElement.ignoreLayout = true;
    }

    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        m_Lock.ChargeMove(this);
        m_LayoutElement.ignoreLayout = false;
    }
}
