/*
 * Serializable language-table row: a key and its string.
 */
[System.Serializable]
public class Language
{
    public string key;
    public string str;
}
