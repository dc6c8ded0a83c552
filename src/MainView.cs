/*
 * Top bar that shows the coin count and the current level, keeps the coin label current through
 * "onCoinUpdate" notifications, and sends help and coin taps to other views through Mediator.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainView : BaseView, IListener
{
    Button helpButton;
    Button coinButton;
    Text coinText;
    Text levelText;

    void Awake()
    {
        this.helpButton = this.transform.Find("helpButton").GetComponent<Button>();
        this.coinButton = this.transform.Find("coinButton").GetComponent<Button>();
        this.coinText = this.transform.Find("coinButton/Text").GetComponent<Text>();
        this.levelText = this.transform.Find("levelText").GetComponent<Text>();

        helpButton.onClick.AddListener(OnHelpButtonClick);
        coinButton.onClick.AddListener(OnCoinButtonClick);

        Mediator.AddListener(this, "onCoinUpdate");

        // Both labels are filled once here, and only coin changes are listened for afterwards.
        // "nowLevel" must hold a Level, otherwise the cast yields null and reading id throws.
        this.coinText.text = Mediator.GetValue("coin").ToString();
        this.levelText.text = "Lv. " + (Mediator.GetValue("nowLevel") as Level).id;
    }

    public void OnNotify(string notify, object args)
    {
        switch (notify)
        {
            case "onCoinUpdate":
                this.coinText.text = args.ToString();
                break;
        }
    }
    void OnHelpButtonClick()
    {
        // When no tips exist for the current level, the help button does nothing.
        if(Mediator.GetValue("nowTips") == null)
        {
            return;
        }
        // The value is compared as text, so only one that renders as "True" opens the tips. Any
        // other value opens the purchase view instead.
        if (Mediator.GetValue("ownNowTips").ToString() == "True")
        {
            Mediator.SendMassage("openView", "tipsView");
        }
        else
        {
            Mediator.SendMassage("openView", "buyTipsView");
        }
    }
    void OnCoinButtonClick()
    {
        Mediator.SendMassage("openView", "storeView");
    }
}
