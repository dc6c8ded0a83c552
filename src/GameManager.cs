/*
 * The start, on the object named Manager. Awake loads the tables and the saved GameData, sets the
 * shared values that the views read ("coin", "soundOn", "nowLevel", "nowTips", "ownNowTips") and
 * listens for the messages the scripts send; Start opens the start menu. Coins are saved in
 * PlayerPrefs "gameData" and the sound state in "soundOn".
 */
using System.Collections.Generic;
using Tools.Json;
using UnityEngine;

public class GameManager : MonoBehaviour, IListener
{
    private GameData gameData;
    private List<Level> levelList;
    private List<Tips> tipsList;
    private List<Plot> plotList;
    private AudioSource audioSource;

    void Awake()
    {
        LocalAdManager.GetInstance().Init();
        NpcManager.GetInstance().Init();
        gameData = PlayerPrefs.HasKey("gameData") ? JsonUtility.FromJson<GameData>(PlayerPrefs.GetString("gameData")) : new GameData();
        levelList = JsonFile.ReadFromFile<JsonList<Level>>("Text/", "levelInfo").ToList();
        tipsList = JsonFile.ReadFromFile<JsonList<Tips>>("Text/", "tipsInfo").ToList();
        plotList = JsonFile.ReadFromFile<JsonList<Plot>>("Text/", "plotInfo").ToList();
        audioSource = GetComponent<AudioSource>();

        Mediator.SetValue("coin", gameData.coin);
        Mediator.SetValue("soundOn", PlayerPrefs.GetInt("soundOn", 1) == 1);
        SetLevel(levelList[0]);

        Mediator.AddListener(this, "addCoin", "soundOn", "soundOff", "playAudio", "passLevel", "triggerPlot");
    }

    void Start()
    {
        Mediator.SendMassage("openView", "startMenuView");
    }

    void OnDestroy()
    {
        Mediator.RemoveListener(this);
    }

    /// <summary>
    /// Buying tips is not in this code, so the tips of a new level are never owned.
    /// </summary>
    void SetLevel(Level level)
    {
        Mediator.SetValue("nowLevel", level);
        Mediator.SetValue("nowTips", tipsList.Find((obj) => { return obj.levelId == level.id; }));
        Mediator.SetValue("ownNowTips", false);
    }

    public void OnNotify(string notify, object args)
    {
        switch (notify)
        {
            case "addCoin":
                gameData.coin += (int)args;
                PlayerPrefs.SetString("gameData", JsonUtility.ToJson(gameData));
                Mediator.SetValue("coin", gameData.coin);
                Mediator.SendMassage("onCoinUpdate", gameData.coin);
                break;
            case "soundOn":
            case "soundOff":
                Mediator.SetValue("soundOn", notify == "soundOn");
                PlayerPrefs.SetInt("soundOn", notify == "soundOn" ? 1 : 0);
                break;
            case "playAudio":
                if ((bool)Mediator.GetValue("soundOn"))
                {
                    audioSource.clip = Resources.Load<AudioClip>("Audio/" + args);
                    audioSource.Play();
                }
                break;
            case "passLevel":
                // The last level has no next row, so it stays.
                int next = levelList.IndexOf(Mediator.GetValue("nowLevel") as Level) + 1;
                if (next < levelList.Count)
                {
                    SetLevel(levelList[next]);
                }
                break;
            case "triggerPlot":
                // Args: the plot id and the UnityEvent to invoke once the plot has been read.
                Args arg = args as Args;
                Mediator.SetValue("nowPlot", new Args(plotList.Find((obj) => { return obj.id == (int)arg.args[0]; }), arg.args[1]));
                Mediator.SendMassage("openView", "plotView");
                break;
        }
    }
}
