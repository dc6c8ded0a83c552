/*
 * Runs a one-stroke drawing puzzle where the m_Triggers buttons are points and m_Images are the
 * lines between them. The first click picks a starting point, shown grey. Each later click on a
 * neighbour listed in the current point's LockClickPoint.NextIndex lights the line for that pair,
 * if it is still unlit, and moves the grey marker there. The lock opens once every isLight flag is
 * set, and LockReset clears the drawing for a new try.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockClickDrawLine : LockBase {
	public Image[] m_Images;
	bool[] isLight;
	/// <summary>
	/// For each point, NextIndex lists the points a line may be drawn to from it.
	/// </summary>
	public LockClickPoint[] m_PointNextIndex;

	int m_BeforeSelect = -1;

	protected override void CloseInit ()
	{
		base.CloseInit ();
		// One flag per line image; both LockReset and the final check loop over this length.
		isLight = new bool[m_Images.Length];
	}

	public void LockReset()
	{
		for (int i = 0; i < m_Images.Length; i++)
		{
			isLight [i] = false;
			m_Images [i].InVisiable ();
		}
		for (int j = 0; j < m_Triggers.Length; j++)
		{
			m_Triggers [j].color = Color.white;
		}
		// -1 means no start point, so the next click picks one again.
		m_BeforeSelect = -1;
	}

	public override void Btn_TriggerClick(int index)
	{
		if (m_BeforeSelect == -1)
		{
			// Any point can start the stroke; no neighbour check applies to the first click.
			m_BeforeSelect = index;
			m_Triggers [index].color = Color.grey;
		}
		else
		{
			// A click on a point that is not a neighbour of the current one matches no entry and
			// changes nothing, so the selection stays.
			for (int i = 0; i < m_PointNextIndex [m_BeforeSelect].NextIndex.Length; i++)
			{
				if (index == m_PointNextIndex [m_BeforeSelect].NextIndex [i])
				{
					if (m_BeforeSelect == 0 && index == 1 || m_BeforeSelect == 1 && index == 0)
					{
						if (!isLight [0])
						{
							m_Images [0].ShowQuick();
							// The old point turns back to white and the new one grey, so only the
							// current end of the stroke is marked.
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [0] = true;	
						}
					}
					else if (m_BeforeSelect == 1 && index == 2 || m_BeforeSelect == 2 && index == 1)
					{
						if (!isLight [1])
						{
							m_Images [1].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [1] = true;	
						}
					}
					else if (m_BeforeSelect == 2 && index == 4 || m_BeforeSelect == 4 && index == 2)
					{
						if (!isLight [2])
						{
							m_Images [2].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [2] = true;	
						}
					}
					else if (m_BeforeSelect == 3 && index == 4 || m_BeforeSelect == 4 && index == 3)
					{
						if (!isLight [3])
						{
							m_Images [3].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [3] = true;	
						}
					}
					else if (m_BeforeSelect == 2 && index == 3 || m_BeforeSelect == 3 && index == 2)
					{
						if (!isLight [4])
						{
							m_Images [4].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [4] = true;	
						}
					}
					else if (m_BeforeSelect == 2 && index == 6 || m_BeforeSelect == 6 && index == 2)
					{
						if (!isLight [5])
						{
							m_Images [5].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [5] = true;	
						}
					}
					else if (m_BeforeSelect == 7 && index == 6 || m_BeforeSelect == 6 && index == 7)
					{
						if (!isLight [6])
						{
							m_Images [6].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [6] = true;	
						}
					}
					else if (m_BeforeSelect == 1 && index == 7 || m_BeforeSelect == 7 && index == 1)
					{
						if (!isLight [7])
						{
							m_Images [7].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [7] = true;	
						}
					}
					else if (m_BeforeSelect == 1 && index == 6 || m_BeforeSelect == 6 && index == 1)
					{
						if (!isLight [8])
						{
							m_Images [8].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [8] = true;	
						}
					}
					else if (m_BeforeSelect == 5 && index == 6 || m_BeforeSelect == 6 && index == 5)
					{
						if (!isLight [9])
						{
							m_Images [9].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [9] = true;	
						}
					}
					else if (m_BeforeSelect == 5 && index == 2 || m_BeforeSelect == 2 && index == 5)
					{
						if (!isLight [10])
						{
							m_Images [10].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [10] = true;	
						}
					}
					else if (m_BeforeSelect == 9 && index == 2 || m_BeforeSelect == 2 && index == 9)
					{
						if (!isLight [11])
						{
							m_Images [11].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [11] = true;	
						}
					}
					else if (m_BeforeSelect == 9 && index == 8 || m_BeforeSelect == 8 && index == 9)
					{
						if (!isLight [12])
						{
							m_Images [12].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [12] = true;	
						}
					}
					else if (m_BeforeSelect == 2 && index == 8 || m_BeforeSelect == 8 && index == 2)
					{
						if (!isLight [13])
						{
							m_Images [13].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [13] = true;	
						}
					}
					else if (m_BeforeSelect == 2 && index == 0 || m_BeforeSelect == 0 && index == 2)
					{
						if (!isLight [14])
						{
							m_Images [14].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [14] = true;	
						}
					}
					else if (m_BeforeSelect == 5 && index == 0 || m_BeforeSelect == 0 && index == 5)
					{
						if (!isLight [15])
						{
							m_Images [15].ShowQuick();
							m_Triggers [m_BeforeSelect].color = Color.white;
							m_Triggers [index].color = Color.grey;
							m_BeforeSelect = index;
							isLight [15] = true;	
						}
					}
				}
			}
		}

		// Any unlit line returns early, so the lock opens only when every line is drawn.
		for (int i = 0; i < isLight.Length; i++)
		{
			if (!isLight [i])
			{
				return;
			}
		}
		LockOpen ();
	}
}
