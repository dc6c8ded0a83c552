/*
 * Passes clicks from the Button on the same object to L15104Manager.instance, unless
 * CanClick(false) has switched them off.
 */
using UnityEngine;
using UnityEngine.UI;
public class L15104_Button : MonoBehaviour {
    Button button;

    bool canClick = true;
	// Use this for initialization
	void Awake () {
        button = this.GetComponent<Button>();
        button.onClick.AddListener(OnButtonClick);
	}
	
	void OnButtonClick()
    {
        if(!canClick)
            return;
        L15104Manager.instance.OnButtonClick(this);
    }

    public void CanClick(bool can)
    {
        canClick = can;
    }
}
