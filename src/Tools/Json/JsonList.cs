/*
 * A table as JsonUtility reads it: {"list":[ ... ]}, one object a row.
 */
using System.Collections.Generic;

namespace Tools.Json
{
    [System.Serializable]
    public class JsonList<T>
    {
        public List<T> list = new List<T>();

        public List<T> ToList()
        {
            return list;
        }
    }
}
