/*
 * Shows a plot one line at a time: the speaker's name and the line. OnOpened starts the plot held in
 * "nowPlot" (Args: the Plot and its onFinish). Each tap of nextButton moves to the line whose id is
 * the shown line's next; after the last line the view closes and onFinish is invoked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlotView : BaseView
{
    Text nameText;
    Text dialogueText;
    Button nextButton;

    Plot plot;
    UnityEvent onFinish;
    Dialogue dialogue;

    void Awake()
    {
        this.nameText = this.transform.Find("nameText").GetComponent<Text>();
        this.dialogueText = this.transform.Find("dialogueText").GetComponent<Text>();
        this.nextButton = this.transform.Find("nextButton").GetComponent<Button>();

        nextButton.onClick.AddListener(OnNextButtonClick);
    }

    public override void OnOpened()
    {
        Args arg = Mediator.GetValue("nowPlot") as Args;
        plot = arg.args[0] as Plot;
        onFinish = arg.args[1] as UnityEvent;
        ShowDialogue(plot.dialogueList[0]);
    }

    void ShowDialogue(Dialogue line)
    {
        dialogue = line;
        this.nameText.text = NpcManager.GetInstance().GetNpc(line.npcId).name;
        this.dialogueText.text = line.str;
    }

    void OnNextButtonClick()
    {
        Dialogue next = plot.dialogueList.Find((obj) => { return obj.id == dialogue.next; });
        if (next != null)
        {
            ShowDialogue(next);
            return;
        }
        this.Close();
        onFinish.Invoke();
    }
}
