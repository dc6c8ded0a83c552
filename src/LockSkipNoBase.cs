/*
 * Paid skip that acts on plain objects rather than a lock. With at least m_Num coins, it deducts
 * them via Mediator, hides the skip button, activates m_ObjectAppear, deactivates
 * m_ObjectDisappear and closes m_Part. Otherwise it shows the localized low-balance popup, whose
 * confirm action opens the store view.
 */
using UnityEngine;

public class LockSkipNoBase : MonoBehaviour
{
    public PartManager m_Part;
    public GameObject skipButton;
    public GameObject[] m_ObjectAppear;
    public GameObject[] m_ObjectDisappear;
    public int m_Num = 2;
    public void SkipButtonClick()
    {
        int coin = (int)Mediator.GetValue("coin");
        if (coin >= m_Num)
        {
            Mediator.SendMassage("addCoin", -m_Num);
            skipButton.SetActive(false);
            for (int i = 0; i < m_ObjectAppear.Length; i++)
            {
                m_ObjectAppear[i].SetActive(true);
            }
            for (int i = 0; i < m_ObjectDisappear.Length; i++)
            {
                m_ObjectDisappear[i].SetActive(false);
            }
            // m_Part is optional; without it, only the object toggles above take effect.
            if (m_Part != null)
            {
                m_Part.Close();
            }
        }
        else
        {
            //余额不足，跳转到商店，弹出余额不足提示
            PopUpsManager.ShowPopUps(LanguageManager.GetInstance().GetString("5"), LanguageManager.GetInstance().GetString("6"), () => { PopUpsManager.HidePopUps(); Mediator.SendMassage("openView", "storeView"); }, () => { PopUpsManager.HidePopUps(); }, LanguageManager.GetInstance().GetString("21"), LanguageManager.GetInstance().GetString("22"));
        }
    }
}
