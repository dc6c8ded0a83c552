/*
 * Runs a timed number puzzle in which the player clicks three shown numbers in ascending order,
 * then picks their sum from four numbers placed in shuffled answer slots. StartGame sets up the
 * first round and a 45-second countdown that Update ticks down. Each correct sum starts a new
 * round through secondGame and three correct sums open the lock, while a wrong sum or a timeout
 * calls ResetGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LockClickBonus : LockBase 
{
	public Text time;
	public Text[] m_Texts;
	public Text[] m_clickTexts;
	public GameObject select;
	public GameObject wrong;

	float beginTime;
	int seconds;

	private bool isStop;
	int clickNumber;
	int clickCount;
	int rangeNubers;

	public List<int> mNumberList = new List<int>();

	int[] rd = new int[3];
	int[] rdselect = new int[4];

	void Update()
	{
		if(!isStop)
		{
			if(this.beginTime>0)
			{
				this.beginTime -= Time.deltaTime;
				// Truncates, so 44.7 seconds left shows 44.
				seconds = (int)beginTime;
				time.text = seconds.ToString ();
			}
			if (this.beginTime < 0)
			{
				isStop = true;
				ResetGame ();
			}
		}

	}

	public override void Btn_TriggerClick(int index)
	{
		// Indices 0 to 2 are the number buttons; a click advances clickNumber only when its value
		// equals rd[clickNumber], the next number in ascending order.
		if(index<3)
		{
			if (int.Parse (m_Texts [index].text) == rd [0] && clickNumber == 0)
			{
				clickNumber++;
			}
			else if (int.Parse (m_Texts [index].text) == rd [1] && clickNumber == 1)
			{
				clickNumber++;
			}
			else if (int.Parse (m_Texts [index].text) == rd [2] && clickNumber == 2)
			{
				clickNumber++;
			}
			if(clickNumber>=3)
			{
				select.SetActive (true);
			}
		}
		else
		{
			// Every other index is an answer slot, and its shown number is compared with the sum
			// kept in rdselect[0].
			if(int.Parse(m_clickTexts[index].text)==rdselect[0])
			{
				clickCount++;
				secondGame();
			}
			else
			{
				ResetGame ();
			}
		}

		if (clickCount >= 3)
		{
			LockOpen ();
			isStop = true;
		}
	}

	public void StartGame()
	{
		isStop = false;
		beginTime = 45;
		clickCount = 0;
		clickNumber = 0;
		rd [0] = getRandoms (3, 0, 10) [0];
		rd [1] = getRandoms (3, 0, 10) [1];
		rd [2] = getRandoms (3, 0, 10) [2];
		m_Texts [0].text = rd [0].ToString();
		m_Texts [1].text = rd [1].ToString();
		m_Texts [2].text = rd [2].ToString();

		// The sum is taken before sorting, and the three compare-swaps then sort rd ascending, so
		// shown numbers 7, 2, 5 give a sum of 14 and a click order of 2, 5, 7.
		rdselect [0] = rd [0] + rd [1] + rd [2];

		int temp = 0;
		if (rd [1] > rd [2])
		{
			temp = rd [1];
			rd [1] = rd [2];
			rd [2] = temp;
		}
		if (rd [0] > rd [2])
		{
			temp = rd [0];

			rd [0] = rd [2];
			rd [2] = temp;
		}

		if (rd [0] > rd [1])
		{
			temp = rd [0];

			rd [0] = rd [1];
			rd [1] = temp;
		}

		rdselect [1] = getRandoms (3, 0, 50) [0];
		rdselect [2] = getRandoms (3, 0, 50) [1];
		rdselect [3] = getRandoms (3, 0, 50) [2];
		checkNumber();
		// mNumberList is an order of 0 to 3, so adding 3 spreads the four answers over slots 3 to
		// 6, with the sum landing in a random one.
		m_clickTexts [mNumberList[0]+3].text = rdselect [0].ToString();
		m_clickTexts [mNumberList[1]+3].text = rdselect [1].ToString();
		m_clickTexts [mNumberList[2]+3].text = rdselect [2].ToString();
		m_clickTexts [mNumberList[3]+3].text = rdselect [3].ToString();

		select.SetActive (false);
	}

	void secondGame()
	{
		clickNumber = 0;
		rd [0] = getRandoms (3, 0, 10) [0];
		rd [1] = getRandoms (3, 0, 10) [1];
		rd [2] = getRandoms (3, 0, 10) [2];
		m_Texts [0].text = rd [0].ToString();
		m_Texts [1].text = rd [1].ToString();
		m_Texts [2].text = rd [2].ToString();

		rdselect [0] = rd [0] + rd [1] + rd [2];

		int temp = 0;

		if (rd [1] > rd [2])
		{
			temp = rd [1];
			rd [1] = rd [2];
			rd [2] = temp;
		}
		if (rd [0] > rd [2])
		{
			temp = rd [0];

			rd [0] = rd [2];
			rd [2] = temp;
		}

		if (rd [0] > rd [1])
		{
			temp = rd [0];

			rd [0] = rd [1];
			rd [1] = temp;
		}


		rdselect [1] = getRandoms (3, 0, 50) [0];
		rdselect [2] = getRandoms (3, 0, 50) [1];
		rdselect [3] = getRandoms (3, 0, 50) [2];
		// checkNumber only adds to a list holding fewer than four entries, so clearing it first
		// gives this round a new shuffle of the answer slots.
		mNumberList.Clear ();
		checkNumber ();
		m_clickTexts [mNumberList[0]+3].text = rdselect [0].ToString();
		m_clickTexts [mNumberList[1]+3].text = rdselect [1].ToString();
		m_clickTexts [mNumberList[2]+3].text = rdselect [2].ToString();
		m_clickTexts [mNumberList[3]+3].text = rdselect [3].ToString();

		select.SetActive (false);
	}

	public void ResetGame()
	{
		wrong.SetActive (true);
		mNumberList.Clear ();

	}

	/// <summary>
	/// Returns sum distinct integers in [min, max), since Random.Next excludes max; sum must not
	/// exceed max - min or the loop cannot end.
	/// </summary>
	public static int[] getRandoms(int sum, int min, int max)//所取值为数组类型
	{
		int[] num = new int[sum];
		int count = 0;
		Hashtable temp = new Hashtable();
		System.Random r = new System.Random();
		while (temp.Count < sum)
		{
			int iRandomNumber = r.Next(min, max);         //从指定的max和min之间取得随机数
			if (!temp.ContainsValue(iRandomNumber))
			{
				temp.Add(iRandomNumber, iRandomNumber);   //添加数值到temp
				num[count] = iRandomNumber;
				count++;
			}
		}
		return num;
	}

	void Start () 
	{
		checkNumber();
	}

	public void checkNumber()
	{
		// Random.Range with int arguments excludes 4, so the list ends up as the four distinct
		// values 0 to 3 in random order.
		while (mNumberList.Count <= 3)
		{
			rangeNumber ();
			if (!mNumberList.Contains (rangeNubers))
			{
				mNumberList.Add (rangeNubers);
			}
			else
			{
				continue;
			}
		}
	}

	public void rangeNumber()
	{
		rangeNubers = UnityEngine.Random.Range (0, 4);
	}
}
