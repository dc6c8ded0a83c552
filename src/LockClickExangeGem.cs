/*
 * Runs a slide puzzle on a row of seven slots: m_Key holds a sprite index per slot, with 0 marking
 * the empty slot, and clicking a slot moves its gem into an empty slot one or two places away.
 * SetSprite redraws every slot after a click, and the lock opens once m_Key equals m_Truekey.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockClickExangeGem : LockBase 
{
	public int[] m_Key;
	public int[] m_Truekey;
	public Sprite[] m_Sprite;
	int MidKey;

	protected override void CloseInit()
	{
		base.CloseInit ();
		SetSprite ();
	}

	public override void Btn_TriggerClick(int index)
	{
		// Slot 0 has nothing to its left, so only slots 1 and 2 are tried, and the first empty one
		// found gets the gem.
		if (index == 0)
		{
			// Clicking an empty slot returns before the redraw and the win check.
			if (m_Key [index] == 0)
			{
				return;
			}
			else if (m_Key [index + 1] == 0)
			{
				// Swapping with the empty slot moves the gem and leaves 0 behind, so keys 3, 0, 1
				// with a click on slot 0 become 0, 3, 1.
				MidKey = m_Key [index + 1];
				m_Key [index + 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 2] == 0)
			{
				MidKey = m_Key [index + 2];
				m_Key [index + 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
		}
		else if (index == 1)
		{
			if (m_Key [index] == 0)
			{
				return;
			}
			else if (m_Key [index - 1] == 0)
			{
				MidKey = m_Key [index - 1];
				m_Key [index - 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 1] == 0)
			{
				MidKey = m_Key [index + 1];
				m_Key [index + 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 2] == 0)
			{
				MidKey = m_Key [index + 2];
				m_Key [index + 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
		}
		else if (index == 2)
		{
			if (m_Key [index] == 0)
			{
				return;
			}
			else if (m_Key [index - 2] == 0)
			{
				MidKey = m_Key [index - 2];
				m_Key [index - 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index - 1] == 0)
			{
				MidKey = m_Key [index - 1];
				m_Key [index - 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 1] == 0)
			{
				MidKey = m_Key [index + 1];
				m_Key [index + 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 2] == 0)
			{
				MidKey = m_Key [index + 2];
				m_Key [index + 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
		}
		else if (index == 3)
		{
			if (m_Key [index - 2] == 0)
			{
				MidKey = m_Key [index - 2];
				m_Key [index - 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index - 1] == 0)
			{
				MidKey = m_Key [index - 1];
				m_Key [index - 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 1] == 0)
			{
				MidKey = m_Key [index + 1];
				m_Key [index + 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 2] == 0)
			{
				MidKey = m_Key [index + 2];
				m_Key [index + 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
		}
		else if (index == 4)
		{
			if (m_Key [index - 2] == 0)
			{
				MidKey = m_Key [index - 2];
				m_Key [index - 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index - 1] == 0)
			{
				MidKey = m_Key [index - 1];
				m_Key [index - 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 1] == 0)
			{
				MidKey = m_Key [index + 1];
				m_Key [index + 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 2] == 0)
			{
				MidKey = m_Key [index + 2];
				m_Key [index + 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
		}
		else if (index == 5)
		{
			if (m_Key [index] == 0)
			{
				return;
			}
			else if (m_Key [index - 1] == 0)
			{
				MidKey = m_Key [index - 1];
				m_Key [index - 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index - 2] == 0)
			{
				MidKey = m_Key [index - 2];
				m_Key [index - 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index + 1] == 0)
			{
				MidKey = m_Key [index + 1];
				m_Key [index + 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
		}
		else if (index == 6)
		{
			if (m_Key [index] == 0)
			{
				return;
			}
			else if (m_Key [index - 1] == 0)
			{
				MidKey = m_Key [index - 1];
				m_Key [index - 1] = m_Key [index];
				m_Key [index] = MidKey;
			}
			else if (m_Key [index - 2] == 0)
			{
				MidKey = m_Key [index - 2];
				m_Key [index - 2] = m_Key [index];
				m_Key [index] = MidKey;
			}
		}
		// Reached on every click that did not return early, even when no empty neighbour was
		// found, so the board redraws and the win check runs.
		SetSprite ();
		for (int i = 0; i < m_Key.Length; i++)
		{
			if (m_Key [i] != m_Truekey [i])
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
			// The key is used as an index into m_Sprite, so m_Sprite[0] is how the empty slot
			// looks and every key value needs a sprite.
			m_Triggers [i].GetComponent<Image> ().sprite = m_Sprite [m_Key [i]];
		}
	}
}
