/*
 * The pop-up on the view popUpsView: a title, a text and two labelled buttons. ShowPopUps opens the
 * view through Mediator and fills it, each button running only the action given last; HidePopUps
 * closes it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopUpsManager : BaseView, IPopUps
{
    private static PopUpsManager instance;

    Text titleText;
    Text contentText;
    Button okButton;
    Button cancelButton;

    void Awake()
    {
        instance = this;
        this.titleText = this.transform.Find("titleText").GetComponent<Text>();
        this.contentText = this.transform.Find("contentText").GetComponent<Text>();
        this.okButton = this.transform.Find("okButton").GetComponent<Button>();
        this.cancelButton = this.transform.Find("cancelButton").GetComponent<Button>();
    }

    public static void ShowPopUps(string title, string content, UnityAction ok, UnityAction cancel, string okText, string cancelText)
    {
        Mediator.SendMassage("openView", "popUpsView");
        instance.titleText.text = title;
        instance.contentText.text = content;
        SetButton(instance.okButton, ok, okText);
        SetButton(instance.cancelButton, cancel, cancelText);
    }

    public static void HidePopUps()
    {
        instance.Close();
    }

    static void SetButton(Button button, UnityAction action, string text)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
        button.transform.Find("Text").GetComponent<Text>().text = text;
    }
}
