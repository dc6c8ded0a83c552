/*
 * Passes messages between scripts that do not know each other: SendMassage calls OnNotify on each
 * listener of that notify, in the order they were added. It also keeps the shared values that the
 * start sets and the views read. A listener may add or remove listeners while it is notified.
 */
using System.Collections.Generic;

public static class Mediator
{
    private static Dictionary<string, List<IListener>> m_Listeners = new Dictionary<string, List<IListener>>();
    private static Dictionary<string, object> m_Values = new Dictionary<string, object>();

    public static void AddListener(IListener listener, params string[] notifies)
    {
        foreach (string notify in notifies)
        {
            List<IListener> listeners;
            if (!m_Listeners.TryGetValue(notify, out listeners))
            {
                listeners = new List<IListener>();
                m_Listeners.Add(notify, listeners);
            }
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }
    }

    /// <summary>
    /// Removes the listener from every notify.
    /// </summary>
    public static void RemoveListener(IListener listener)
    {
        foreach (List<IListener> listeners in m_Listeners.Values)
        {
            listeners.Remove(listener);
        }
    }

    public static void SendMassage(string notify, object args = null)
    {
        List<IListener> listeners;
        if (!m_Listeners.TryGetValue(notify, out listeners))
        {
            return;
        }
        // A copy is walked, and a listener removed meanwhile is skipped.
        foreach (IListener listener in listeners.ToArray())
        {
            if (listeners.Contains(listener))
            {
                listener.OnNotify(notify, args);
            }
        }
    }

    /// <summary>
    /// Null when the value was never set.
    /// </summary>
    public static object GetValue(string key)
    {
        object value;
        m_Values.TryGetValue(key, out value);
        return value;
    }

    public static void SetValue(string key, object value)
    {
        m_Values[key] = value;
    }
}
