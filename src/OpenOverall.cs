/*
 * On click, sends "openOverall" with id through Mediator, then invokes OnOpened, so listeners run
 * after the message is sent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OpenOverall : MonoBehaviour,IPointerClickHandler {
    public int id;
    public UnityEvent OnOpened;

    public void OnPointerClick(PointerEventData eventData)
    {
        Mediator.SendMassage("openOverall", id);
        OnOpened.Invoke();
    }
}
