/*
 * Asks Mediator to play the "press" sound whenever the Button on the same object is clicked; Awake
 * needs that Button to be present.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAudio : MonoBehaviour {
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonClick);
    }

    private void OnButtonClick()
    {
        Mediator.SendMassage("playAudio", "press");
    }
}
