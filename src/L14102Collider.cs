/*
 * Numbered slot that forwards taps to the manager, which sets complete once the right button is
 * placed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class L14102Collider : MonoBehaviour,IPointerClickHandler
{
    public int needNumber;
    public bool complete;
    public void OnPointerClick(PointerEventData data)
    {
        L14102Manager.instance.OnColliderClick(this);
    }
}
