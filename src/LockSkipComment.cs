/*
 * Lets the player pay m_Num coins to open m_Lock directly. The coin balance is read and reduced
 * through Mediator, the skip button hidden and LockOpen called. With too few coins, a localized
 * popup offers either opening the store view or just dismissing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LockSkipComment : MonoBehaviour
{
    public LockBase m_Lock;
    public GameObject skipButton;
    public int m_Num = 2;
    public void SkipButtonClick()
    {
        int coin = (int)Mediator.GetValue("coin");
        if (coin >= m_Num)
        {
            Mediator.SendMassage("addCoin", -m_Num);
            skipButton.SetActive(false);
            m_Lock.LockOpen();
        }
        else
        {
            //余额不足，跳转到商店，弹出余额不足提示
            PopUpsManager.ShowPopUps(LanguageManager.GetInstance().GetString("5"), LanguageManager.GetInstance().GetString("6"), () => { PopUpsManager.HidePopUps(); Mediator.SendMassage("openView", "storeView"); }, () => { PopUpsManager.HidePopUps(); }, LanguageManager.GetInstance().GetString("21"), LanguageManager.GetInstance().GetString("22"));
        }
    }
}
