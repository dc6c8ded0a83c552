using UnityEngine;
using DG.Tweening;

public class LockClickCelestialGlobe : LockBase 
{
	public Transform Virectal;
	public Transform Horizontal;
	int m_Power;
	int m_Power1;
	int[] m_Key;
	public int[] m_TrueKey;

	protected override void CloseInit()
	{
		base.CloseInit ();
		m_Key = new int[m_TrueKey.Length];
	}

	public override void Btn_TriggerClick (int index)
	{
		if (index == 0)
		{
			if (m_Key [0] < 6)
			{
				m_Power += 75;
				Virectal.DOLocalMoveY ((float)m_Power, 0.5f);
				m_Key [0]++;
			}
		}

		if (index == 1)
		{
			if (m_Key [0] > -6)
			{
				m_Power -= 75;
				Virectal.DOLocalMoveY ((float)m_Power, 0.5f);
				m_Key [0]--;
			}
		}

		if (index == 2)
		{
			if (m_Key [1] < 6)
			{
				m_Power1 += 81;
				Horizontal.DOLocalMoveX ((float)m_Power1, 0.5f);
				m_Key [1]++;
			}
		}

		if (index == 3)
		{
			if (m_Key [1] > -6)
			{
				m_Power1 -= 81;
				Horizontal.DOLocalMoveX ((float)m_Power1, 0.5f);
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
