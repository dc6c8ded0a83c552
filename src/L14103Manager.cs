/*
 * Runs the grid maze: links a grid of points, lets the player step only to free neighbours, and
 * advances the three moving cubes after every step. Landing on an occupied point shows the
 * game-over view, reaching completePoint shows the pass view. Awake links the grid before Start
 * needs it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class L14103Manager : MonoBehaviour {
	public static L14103Manager instance;

	public L14103Player player;
	public L14103Point playerPoint;
    

    public L14103Cube cube1;
	public L14103Cube cube2;
	public L14103Cube cube3;

	public L14103Point completePoint;

	public UnityEvent OnComplete;

	GameObject gameOverView;
    GameObject passView;

    Button retryButton;
    Button okButton;
    L14103Point defaultPlayerPoint;
    List<L14103Point> pointList = new List<L14103Point>();
	public L14103Manager()
	{
		instance = this;
	}
	void Awake()
	{
        InitPoint();
        
        // These child paths must exist under this object, or Awake throws looking them up.
        gameOverView = transform.Find("gameoverView").gameObject;
        passView= transform.Find("passView").gameObject;
        okButton= transform.Find("passView/bg/okButton").GetComponent<Button>();
        retryButton =transform.Find("gameoverView/bg/retryButton").GetComponent<Button>();
        retryButton.onClick.AddListener(OnRetryButtonClick);
        okButton.onClick.AddListener(OnOkButtonClick);
    }

	/// <summary>
	/// The start is the point whose cube field already holds the player; if several do, the last in
	/// pointList wins.
	/// </summary>
	void Start () {
		foreach(var i in pointList)
		{
			if(i.cube is L14103Player)
			{
				UpdatePoint(i);
				playerPoint = i;
				defaultPlayerPoint = i;
            }
		}

	}

	/// <summary>
	/// Points are taken in hierarchy order as rows of nine, six rows deep: index 10 links left to
	/// 9, up to 1, right to 11, down to 19. Edge points, including the bottom row 45 to 53, get
	/// null on their outer side.
	/// </summary>
	void InitPoint()
	{
        pointList = new List<L14103Point>(transform.Find("map").GetComponentsInChildren<L14103Point>());


        for (int i = 0; i < pointList.Count; i++)
        {
            if (i % 9 == 0)
            {
                pointList[i].leftPoint = null;
            }
            else
            {
                pointList[i].leftPoint = pointList[i - 1];
            }

            if (i / 9 == 0)
            {
                pointList[i].upPoint = null;
            }
            else
            {
                pointList[i].upPoint = pointList[i - 9];
            }

            if ((i + 1) % 9 == 0)
            {
                pointList[i].rightPoint = null;
            }
            else
            {
                pointList[i].rightPoint = pointList[i + 1];
            }

            if (i / 9 == 5)
            {
                pointList[i].downPoint = null;
            }
            else
            {
                pointList[i].downPoint = pointList[i + 9];
            }
        }
    }

    /// <summary>
    /// The player moves on screen first, then the cubes advance, and only then is the target
    /// checked, so a cube arriving this turn also ends the game.
    /// </summary>
    public void OnPointClick(L14103Point point)
    {
        player.transform.localPosition = point.transform.localPosition;

        UpdateCubePoint();
        if(point.cube!=null)
        {
            gameOverView.SetActive(true);
            return;
        }
        playerPoint.cube = null;
        playerPoint = point;
        playerPoint.cube = player;

        UpdatePoint(point);
        if(point==completePoint)
        {
            passView.SetActive(true);
        }
    }

    /// <summary>
    /// Clears every highlight, then enables the four neighbours of point; points holding a cube
    /// stay cleared.
    /// </summary>
    void UpdatePoint(L14103Point point)
    {
        foreach(var i in pointList)
        {
            i.CantClick();
        }
        foreach (var i in pointList)
        {
            if(i==point)
            {
                if(i.upPoint!=null)
                {
                    i.upPoint.CanClick();
                }
                if (i.downPoint != null)
                {
                    i.downPoint.CanClick();
                }
                if (i.leftPoint != null)
                {
                    i.leftPoint.CanClick();
                }
                if (i.rightPoint != null)
                {
                    i.rightPoint.CanClick();
                }
            }
        }
    }

    void UpdateCubePoint()
    {
        cube1.GoNext();
        cube2.GoNext();
        cube3.GoNext();
    }

    /// <summary>
    /// Only the player returns to the start; the cubes stay on their routes and take one more step.
    /// </summary>
    void OnRetryButtonClick()
    {
        player.transform.localPosition = defaultPlayerPoint.transform.localPosition;
        playerPoint.cube = null;
        playerPoint = defaultPlayerPoint;
        playerPoint.cube = player;
        UpdateCubePoint();
        UpdatePoint(playerPoint);
        gameOverView.SetActive(false);
    }

    public void Reset()
    {
        player.transform.localPosition = defaultPlayerPoint.transform.localPosition;
        playerPoint.cube = null;
        playerPoint = defaultPlayerPoint;
        playerPoint.cube = player;
        UpdateCubePoint();
        UpdatePoint(playerPoint);
        gameOverView.SetActive(false);
    }

    void OnOkButtonClick()
    {
        OnComplete.Invoke();
    }
}
