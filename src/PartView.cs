/*
 * Panel whose close button sends "closePart" through Mediator and leaves the closing to its
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartView : BaseView
{
    Button closeButton;

    void Awake()
    {
        this.closeButton = this.transform.Find("closeButton").GetComponent<Button>();

        closeButton.onClick.AddListener(OnCloseButtonClick);
    }

    void OnCloseButtonClick()
    {
        Mediator.SendMassage("closePart");
    }
}
