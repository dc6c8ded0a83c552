/*
 * Reacts to taps on a scene object by checking which item is active: the matching item fires
 * onThisPorpsClick, anything else fires onOtherClick. OnPointerClick handles direct taps only
 * while clickToTrigger is on, and OnClick runs the same test with no such gate. Once
 * JustOtherClick is called, every later click takes the other branch.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class L13101Door : MonoBehaviour,IPointerClickHandler
{
    public int propsId;
    private bool justOtherClick;
    public bool clickToTrigger;
    public UnityEvent onThisPorpsClick;
    public UnityEvent onOtherClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!clickToTrigger)
            return;

        if (justOtherClick)
        {
            onOtherClick.Invoke();
        }
        else if(!(Mediator.GetValue("activeProps") is Props))
        {

            onOtherClick.Invoke();
        }
        else if((Mediator.GetValue("activeProps") as Props).id==propsId)
        {
            onThisPorpsClick.Invoke();
        }
        else 
        {
            onOtherClick.Invoke();
        }
    }
    public void JustOtherClick() 
    {
        justOtherClick = true;
    }

    public void OnClick() 
    {
        if (justOtherClick)
        {
            onOtherClick.Invoke();
        }
        else if (!(Mediator.GetValue("activeProps") is Props))
        {

            onOtherClick.Invoke();
        }
        else if ((Mediator.GetValue("activeProps") as Props).id == propsId)
        {
            onThisPorpsClick.Invoke();
        }
        else
        {
            onOtherClick.Invoke();
        }
    }
}
