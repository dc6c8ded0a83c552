/*
 * Two-dial selector. Clicks turn trigger images and their m_SonTrans partners one integer step
 * clockwise and advance counters modulo m_MaxKey. Instead of opening the lock, the first two
 * counters are matched against three target pairs in m_Key to choose which of active[2] to
 * active[4] is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LockRotateManswers : LockBase
{
    private RectTransform[] m_Trans;
    public RectTransform[] m_SonTrans;
    public int m_MaxKey;
    public int[] m_Key;

    private int[] m_MyKey;

    private int m_Power;

    public GameObject[] active;

    /// <summary>
    /// Rotates each trigger to its m_Key angle, so m_Key needs at least as many entries as there
    /// are triggers.
    /// </summary>
    protected override void OpenInit()
    {
        m_Trans = new RectTransform[m_Triggers.Length];
        m_Power = -360 / m_MaxKey;
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            //一开始已经解锁
            m_Trans[i] = m_Triggers[i].rectTransform;
            //根据配置旋转
            m_Trans[i].Rotate(new Vector3(0, 0, m_Power * m_Key[i]));
        }
        base.OpenInit();
    }

    protected override void CloseInit()
    {
        m_MyKey = new int[m_Key.Length];
        m_Trans = new RectTransform[m_Triggers.Length];
        m_Power = -360 / m_MaxKey;
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Trans[i] = m_Triggers[i].rectTransform;
        }
        base.CloseInit();
    }

    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[index] = (m_MyKey[index] + 1) % m_MaxKey;
        m_Trans[index].DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);
        m_SonTrans[index].DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);


        // Pairs are tested in order (m_Key[0,1], then [2,3], then [4,5]). The first match shows
        // one object and hides the rest of the five; no match leaves them as they were.
        if(m_MyKey[0]== m_Key[0]&& m_MyKey[1] == m_Key[1])
        {
            active[0].SetActive(false);
            active[1].SetActive(false);
            active[2].SetActive(true);
            active[3].SetActive(false);
            active[4].SetActive(false);

        }
        else if (m_MyKey[0] == m_Key[2] && m_MyKey[1] == m_Key[3])
        {
            active[0].SetActive(false);
            active[1].SetActive(false);
            active[2].SetActive(false);
            active[3].SetActive(true);
            active[4].SetActive(false);

        }
        else if (m_MyKey[0] == m_Key[4] && m_MyKey[1] == m_Key[5])
        {
            active[0].SetActive(false);
            active[1].SetActive(false);
            active[2].SetActive(false);
            active[3].SetActive(false);
            active[4].SetActive(true);

        }
    }
}
