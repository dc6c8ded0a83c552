/*
 * Sends "openPart" with id through Mediator and then invokes OnOpened, either on a pointer click
 * or when Open is called from code or an event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OpenPart : MonoBehaviour, IPointerClickHandler {
    public int id;
    public UnityEngine.Events.UnityEvent OnOpened;
    public bool clickToTrigger = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored when clickToTrigger is false; Open still works.
        if(!clickToTrigger)
        {
            return;
        }
        Mediator.SendMassage("openPart", id);
        OnOpened.Invoke();
    }

    public void Open()
    {
        Mediator.SendMassage("openPart", id);
        OnOpened.Invoke();
    }
}
