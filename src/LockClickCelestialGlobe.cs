/*
 * Slides a vertical and a horizontal piece with DOTween and opens the lock once their step counts
 * equal m_TrueKey. Buttons 0 and 1 move the vertical piece 75 units up or down, and buttons 2 and
 * 3 move the horizontal piece 81 units, with each axis kept between -6 and 6 steps.
 */
using UnityEngine;
using DG.Tweening;

public class LockClickCelestialGlobe : LockBase 
{
	public Transform Virectal;
	public Transform Horizontal;
	int m_PosY;
	int m_PosX;
	int[] m_Key;
	public int[] m_TrueKey;

	protected override void CloseInit()
	{
		base.CloseInit ();
		// Index 0 counts vertical steps and index 1 horizontal steps.
		m_Key = new int[m_TrueKey.Length];
	}

	public override void Btn_TriggerClick (int index)
	{
		if (index == 0)
		{
			if (m_Key [0] < 6)
			{
				m_PosY += 75;
				Virectal.DOLocalMoveY (m_PosY, 0.5f);
				m_Key [0]++;
			}
		}

		if (index == 1)
		{
			if (m_Key [0] > -6)
			{
				m_PosY -= 75;
				Virectal.DOLocalMoveY (m_PosY, 0.5f);
				m_Key [0]--;
			}
		}

		if (index == 2)
		{
			if (m_Key [1] < 6)
			{
				m_PosX += 81;
				Horizontal.DOLocalMoveX (m_PosX, 0.5f);
				m_Key [1]++;
			}
		}

		if (index == 3)
		{
			if (m_Key [1] > -6)
			{
				m_PosX -= 81;
				Horizontal.DOLocalMoveX (m_PosX, 0.5f);
				m_Key [1]--;
			}
		}
		Debug.Log (m_Key [0]);
		Debug.Log (m_Key [1]);

		for (int i = 0; i < m_TrueKey.Length; i++)
		{
			if (m_Key [i] != m_TrueKey [i])
			{
				return;
			}
		}
		LockOpen ();
	}

}
