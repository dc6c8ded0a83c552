/*
 * Hold-to-move button: pointer down and up toggle IsDown, and while it is set, Update slides
 * m_Magnet along the direction chosen in Start. M_pos and M_pos2 snap the magnet to fixed local
 * positions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockMozeButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler

{
    public GameObject m_Magnet;
    protected bool IsDown;



    public Direction m_Dir;
    private Vector2 m_vector;


    protected float m_Speed = 0.8f;
 
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        IsDown = true;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        IsDown = false;
    }




    void Start()
    {
        // Any m_Dir value other than these four leaves m_vector at zero, so holding the button
        // then moves nothing.
        switch (m_Dir)
        {
            case Direction.Down:
                m_vector = Vector2.down;
                break;
            case Direction.Up:
                m_vector = Vector2.up;
                break;
            case Direction.Left:
                m_vector = Vector2.left;
                break;
            case Direction.Right:
                m_vector = Vector2.right;
                break;
        }
    }

    private void Update()
    {
        
        // Translate with no Space argument moves in the magnet's own axes, 0.8 units per second at
        // the default speed.
        if(IsDown)
            m_Magnet.transform.Translate(m_vector * m_Speed * Time.deltaTime);
    }

    public void M_pos()
    {
        m_Magnet.GetComponent<RectTransform>().localPosition = new Vector2(-257, 400);//这是编辑器下的坐标
    }

    public void M_pos2()
    {
        m_Magnet.GetComponent<RectTransform>().localPosition = new Vector2(-159, 246);
    }
}
