/*
 * Runs the button-order puzzle: the buttons must be pressed in the order of buttonList. A press of
 * the next button switches that button off and moves on, and the last one invokes onComplete. A
 * press out of order switches every button on again and starts over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class L15104Manager : MonoBehaviour {
	public static L15104Manager instance;

	public List<L15104_Button> buttonList = new List<L15104_Button>();

	public UnityEvent onComplete;

	private int index;

	/// <summary>
	/// Buttons reach this object through the static instance set here.
	/// </summary>
	public L15104Manager()
	{
		instance = this;
	}

	public void OnButtonClick(L15104_Button button)
	{
		if (button == buttonList[index])
		{
			button.CanClick(false);
			index++;
			if (index == buttonList.Count)
			{
				onComplete.Invoke();
			}
		}
		else
		{
			foreach (var i in buttonList)
			{
				i.CanClick(true);
			}
			index = 0;
		}
	}
}
