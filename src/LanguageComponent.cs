/*
 * On Awake, sets the sibling Text to the localised string for key, and keeps the authored text
 * when the lookup returns null or empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageComponent : MonoBehaviour {
    private Text text;
    public string key;

	private void Awake()
	{
        text = transform.GetComponent<Text>();
        if(!string.IsNullOrEmpty(LanguageManager.GetInstance().GetString(key)))
        {
            text.text = LanguageManager.GetInstance().GetString(key);
        }
	}
}
