/*
 * Builds a typed code from key taps, shows it in m_Text, and opens the lock once the text equals
 * m_Key, ignoring case.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入解锁
/// </summary>
public class LockClickInput : LockBase
{
    /// <summary>
    /// 显示文字
    /// </summary>
    public Text m_Text;
    /// <summary>
    /// 输入文字
    /// </summary>
    public string m_CorrectKeys;
    /// <summary>
    /// 设置字符
    /// </summary>
    public int m_maxKey = 4;
    /// <summary>
    /// 钥匙
    /// </summary>
    public string m_Key = string.Empty;

    /// <summary>
    /// The buffer starts as m_Key itself, so taps append only while m_Key is shorter than m_maxKey.
    /// </summary>
    protected override void OpenInit()
    {
        m_CorrectKeys = m_Key;
        m_Text.text = m_CorrectKeys;
    }

    public virtual void Btn_TriggerClick(LockClickInputManyItem trigger)
    {
        if (m_CorrectKeys.Length < m_maxKey)
        {
            m_CorrectKeys += trigger.str;
            m_Text.text = m_CorrectKeys;

            // Both sides are lowered before comparing, so letter case never blocks a match.
            if (!m_Key.ToLower().Equals(m_CorrectKeys.ToLower()))
                return;
            LockOpen();
        }
    }
}
