/*
 * Gathers rocker moves as a digit string and opens the lock when it equals m_Key.
 */
using UnityEngine;
using DG.Tweening;

public class LockRocker : LockBase
{
    public LockRockerPart m_Rocker;
    public string m_Key;

    private string m_MyKey;

    protected override void CloseInit()
    {
        base.CloseInit();
        m_Rocker.Init();
    }

    public void AddMyKey(int Key,Tweener Tweener)
    {
        // Each move appends its decimal digits. The string is judged only once it reaches m_Key's
        // length, and a wrong one is cleared.
        m_MyKey += Key;

        if(m_MyKey.Length >= m_Key.Length)
        {
            if(m_MyKey == m_Key)
            {
                LockOpen();
                // Replacing the completion callback drops the part's own callback, so the rocker
                // is not re-enabled after opening.
                Tweener.OnComplete(null);
            }
            else
            {
                m_MyKey = string.Empty;
                Tweener.OnComplete(()=> 
                {
                    m_Rocker.ResetRocker();
                });
            }
        }
    }

    public void LockReset()
    {
        m_MyKey = string.Empty;
        m_Rocker.ResetRocker();
    }
}
