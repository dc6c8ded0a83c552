/*
 * Reads a JSON table from the TextAsset at Resources/path + name.
 */
using UnityEngine;

namespace Tools.Json
{
    public static class JsonFile
    {
        public static T ReadFromFile<T>(string path, string name)
        {
            return JsonUtility.FromJson<T>((Resources.Load(path + name) as TextAsset).text);
        }
    }
}
