/*
 * One cell of the maze grid: it records its occupant and four neighbour links set by the manager,
 * and passes taps to the manager only while canClick is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class L14103Point : MonoBehaviour,IPointerClickHandler
{

    public L14103BaseCube cube;
    public L14103Point upPoint;
    public L14103Point downPoint;
    public L14103Point leftPoint;
    public L14103Point rightPoint;
    Image image;

    Color canClickColor = new Color(1, 1, 1, 0.3f);
    Color defaultColor = new Color(1, 1, 1, 0);
    public bool canClick;

    private void Awake()
    {
        image = transform.GetComponent<Image>();
    }
    public void OnPointerClick(PointerEventData data)
    {
        if (!canClick)
            return;

        L14103Manager.instance.OnPointClick(this);
    }

    /// <summary>
    /// Occupied points are skipped, so a point holding the player or a cube is never made clickable
    /// here.
    /// </summary>
    public void CanClick()
    {
        if (cube != null)
            return;
        canClick = true;
        image.color = new Color(1, 1, 1, 0.2f);
    }

    public void CantClick()
    {
        canClick = false;
        image.color = defaultColor;
    }
}
