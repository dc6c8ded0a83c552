/*
 * Panel whose close button sends a "closeMakeUp" message and leaves the actual closing to whoever
 * handles it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeUpView : BaseView
{
    Button closeButton;

    void Awake()
    {
        this.closeButton = this.transform.Find("closeButton").GetComponent<Button>();

        closeButton.onClick.AddListener(OnCloseButtonClick);
    }

    void OnCloseButtonClick()
    {
        Mediator.SendMassage("closeMakeUp");
    }
}
