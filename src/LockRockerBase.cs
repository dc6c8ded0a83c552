/*
 * Same digit-string check as LockRocker, but input counts only after RockBegin enables the
 * trigger. A wrong full sequence hides beginGame, re-enables beginBtn and disables the trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LockRockerBase : LockBase
{
    public RockerPart m_Rocker;
    public string m_Key;

    public Image beginGame;
    public Image beginBtn;

    private string m_MyKey;

    void OnEnable()
    {
        m_Rocker.Init();
    }

    public void AddMyKey(int Key, Tweener Tweener)
    {
        m_MyKey += Key;

        if (m_MyKey.Length >= m_Key.Length)
        {
            if (m_MyKey == m_Key)
            {
                LockOpen();
                Tweener.OnComplete(null);
                return;
            }
            else
            {
                m_MyKey = string.Empty;
                beginGame.InVisiable();
                beginBtn.enabled = true;
            }
            m_Triggers[0].raycastTarget = false;
        }
        // Every move that does not open the lock, whether short or wrong, ends by resetting the
        // rocker when its tween completes.
        Tweener.OnComplete(() =>
        {
            m_Rocker.ResetRocker();
        });
    }
    public void RockBegin()
    {
        beginGame.Visiable();
        m_Triggers[0].raycastTarget = true;
        beginBtn.enabled = false ;
    }
}
