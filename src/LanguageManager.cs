/*
 * Keeps one lazily created shared instance holding the strings of the languageInfo table under
 * Text/, read when it is first made, so a LanguageComponent waking before the start finds them.
 */
using System.Collections.Generic;
using Tools.Json;

public class LanguageManager
{
    private static LanguageManager instance;
    private Dictionary<string, string> strings = new Dictionary<string, string>();

    public static LanguageManager GetInstance()
    {
        if (instance == null)
        {
            instance = new LanguageManager();
            foreach (Language language in JsonFile.ReadFromFile<JsonList<Language>>("Text/", "languageInfo").ToList())
            {
                instance.strings[language.key] = language.str;
            }
        }
        return instance;
    }

    /// <summary>
    /// Null for an unknown key.
    /// </summary>
    public string GetString(string key)
    {
        string str;
        strings.TryGetValue(key, out str);
        return str;
    }
}
