/*
 * Runs a board puzzle of sliding pieces: m_key holds one code per cell, 0 for empty and 1 to 4 for
 * a piece sprite, and a selected piece moves into an empty cell listed in its
 * LockClickPoint.NextIndex. Every click ends with a check against m_Truekey that opens the lock on
 * a match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockClickChessBoard : LockBase 
{
	public int[] m_key;
	public int[] m_Truekey;
	public LockClickPoint[] m_PointNextIndex;
	int MidKey;


	public Image[] chessImages;
	public Sprite[] chessSprites;


	private int m_BeforeSelect = -1;
	protected override void CloseInit()
	{
		base.CloseInit ();
		SetSprite ();
	}

	public override void Btn_TriggerClick(int index)
	{
		
		// Until a first selection exists, only a cell holding 1 can be picked; after that any
		// occupied cell can be.
		if (m_BeforeSelect == -1)
		{
			if (m_key [index] == 1)
			{
				m_BeforeSelect = index;
			}
		}
		else
		{
			if (m_key [index] != 0)
			{
				m_BeforeSelect = index;
			}
			else if (m_key [index] == 0)
			{
				
				for (int i = 0; i < m_PointNextIndex [m_BeforeSelect].NextIndex.Length; i++)
				{
					if (index == m_PointNextIndex [m_BeforeSelect].NextIndex [i])
					{
						// Swaps the piece with the empty cell and keeps the moved piece selected,
						// so it can move again.
						MidKey = m_key [index];
						m_key [index] = m_key [m_BeforeSelect];
						m_key [m_BeforeSelect] = MidKey;
						m_BeforeSelect = index;
					}
				}
			}
			SetSprite ();
		}

		for (int i = 0; i < m_Truekey.Length; i++)
		{
			if (m_key [i] != m_Truekey [i])
			{
				return;
			}
		}

		LockOpen ();
	}

	void SetSprite()
	{
		for (int i = 0; i < m_Triggers.Length; i++)
		{
			if (m_key [i] == 0)
			{
				chessImages [i].InVisiable ();
			}
			else if (m_key [i] == 1)
			{
				// Code n from 1 to 4 shows chessSprites[n - 1].
				chessImages [i].sprite = chessSprites [0];
				chessImages [i].SetNativeSize ();
				chessImages [i].Visiable ();
			}
			else if (m_key [i] == 2)
			{
				chessImages [i].sprite = chessSprites [1];
				chessImages [i].SetNativeSize ();
				chessImages [i].Visiable ();
			}
			else if (m_key [i] == 3)
			{
				chessImages [i].sprite = chessSprites [2];
				chessImages [i].SetNativeSize ();
				chessImages [i].Visiable ();
			}
			else if (m_key [i] == 4)
			{
				chessImages [i].sprite = chessSprites [3];
				chessImages [i].SetNativeSize ();
				chessImages [i].Visiable ();
			}
		}
	}
}
