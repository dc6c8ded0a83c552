/*
 * Drags a UI element within its parent's space, keeping the grab point under the pointer and
 * clamping each axis to m_Min..m_Max. Init caches the transform, parent and main camera, and must
 * run before any drag; Awake calls it unless it has already run. OnBeginDrag stores the offset
 * that OnDrag reapplies on every move.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class DragBase : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{

    /// <summary>
    /// The rt trans.
    /// </summary>
    public RectTransform m_trans { get; protected set; }

    /// <summary>
    /// The parent.
    /// </summary>
    public RectTransform m_parent { get; protected set; }

    /// <summary>
    /// The camera.
    /// </summary>
    protected Camera m_camera;

    /// <summary>
    /// The now position.
    /// </summary>
    protected Vector2 m_NowPos;

    /// <summary>
    /// The offset.
    /// </summary>
    protected Vector2 m_Offset;

    /// <summary>
    /// Per-axis upper and lower bounds applied to anchoredPosition in OnDrag.
    /// </summary>
    public Vector2 m_Max = new Vector2(9999, 9999);

    public Vector2 m_Min = new Vector2(-9999, -9999);

    private bool m_Init;

    private void Awake()
    {
        if (m_Init)
            return;

        Init();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public virtual void Init()
    {
        m_trans = transform as RectTransform;
        m_parent = m_trans.parent.transform as RectTransform;

        m_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

        m_Init = true;
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_Offset);
        // Offset is the element position minus the pointer position, both in parent space; an
        // element at (100,50) grabbed at (90,40) gives (10,10).
        m_Offset = m_trans.anchoredPosition - m_Offset;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
        // Continuing the example, a pointer at (200,40) places the element at (210,50) before
        // clamping.
        m_NowPos += m_Offset;
        //限制范围
        m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
        m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);
        m_trans.anchoredPosition = m_NowPos;

    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {

    }

}
