/*
 * Numbered piece in the number-matching puzzle: taps go to the shared manager, which calls OutLine
 * to show or hide its selection outline.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class L14102Button : MonoBehaviour,IPointerClickHandler
{
    public int number;
    private Outline outline;
    /// <summary>
    /// Needs an Outline component on the same object.
    /// </summary>
    private void Awake()
    {
        outline = transform.GetComponent<Outline>();
    }
    public void OnPointerClick(PointerEventData data)
    {
        L14102Manager.instance.OnButtonClick(this);
    }

    public void OutLine(bool isShow)
    {
        if (isShow)
        {
            
            outline.enabled = true;
        }
        else
        {
            outline.enabled = false;
        }
    }
}
