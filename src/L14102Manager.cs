/*
 * Runs the number-matching puzzle: one button at a time is selected with an outline, then a tap on
 * a slot either fills it, when the numbers agree, or drops the selection. After each handled slot
 * tap it checks colliderList and fires onComplete once every listed slot is complete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class L14102Manager : MonoBehaviour {
	public static L14102Manager instance;

	public List<L14102Collider> colliderList = new List<L14102Collider>();

	private L14102Button activeButton;

	public UnityEvent onComplete;

	/// <summary>
	/// Buttons and slots reach this object through the static instance set here.
	/// </summary>
	public L14102Manager()
	{
		instance = this;
	}
	public void OnButtonClick(L14102Button button)
	{
		if(button==activeButton)
		{
			button.OutLine(false);
			activeButton = null;
		}
		else if(activeButton!=null)
		{
			activeButton.OutLine(false);
			button.OutLine(true);
			activeButton = button;

		}else
		{
			button.OutLine(true);
			activeButton = button;
		}
	}

	public void OnColliderClick(L14102Collider collider)
	{
		if(collider.complete)
		return;

		if(activeButton==null)
		{
			return;
		}

		if(collider.needNumber==activeButton.number)
		{
			collider.transform.GetComponent<Image>().color = Color.white;
			
            collider.complete = true;
			activeButton.gameObject.SetActive(false);
			activeButton = null;
		}else
		{
			activeButton.OutLine(false);
			activeButton = null;
		}

		Complete();
	}

	void Complete()
	{
		foreach (var i in colliderList)
		{
			if (!i.complete)
				return;
		}
        Debug.Log("complete");
		onComplete.Invoke();
    }

}
