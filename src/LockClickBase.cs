using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockClickBase : LockBase
{
    public string m_Key;
    private string m_MyKey;
    public override void Btn_TriggerClick(int index)
    {
        m_MyKey += index;
        if (m_MyKey.Length >= m_Key.Length)
        {
            if (m_Key == m_MyKey)
            {
                LockOpen();
            }
            else
            {
                m_MyKey = string.Empty;
                for (int i2 = 0; i2 < m_Triggers.Length; i2++)
                {
                    m_Triggers[i2].raycastTarget = false;
                    int index2 = i2;
                    m_Triggers[i2].DOColor(Color.grey, 0.1f).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
                    {
                        m_Triggers[index2].raycastTarget = true;
                    });
                }                
            }
        }       
    }
}
