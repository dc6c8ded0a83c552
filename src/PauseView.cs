/*
 * Pause screen whose start button shows the banner ad again and then closes this view through
 * BaseView's Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseView : BaseView
{
    Button startButton;

    void Awake()
    {
        startButton = this.transform.Find("startButton").GetComponent<Button>();
        startButton.onClick.AddListener(OnStartButtonClick);
    }

    void OnStartButtonClick()
    {
        AdManager.Instance.ShowBannerAd();
        this.Close();
    }

}
