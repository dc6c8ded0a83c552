/*
 * Models a combination dial. Each left or right click appends a '0' or '1' to the entered
 * sequence, counts the click and tweens the dial by m_Power degrees. Once at least three clicks
 * are in and both directions appear, any mismatch against m_Key locks both triggers and spins the
 * dial back to zero. All entry state is cleared when that tween ends. With isAuto set, the lock
 * opens as soon as the entry matches m_Key; otherwise IsManual runs the same check on demand.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LockRotateSafe : LockBase
{
    public RectTransform m_Trans;
    public string m_Key;
    /// <summary>
    /// Entered sequence of '0' and '1' characters, compared position by position with m_Key.
    /// </summary>
    private string m_MyKey = string.Empty;
    public int m_Power;
    private int clickleft;
    private int clickright;
    public bool isAuto = false;

    //0向左Click
    //1向右Click
    public override void Btn_TriggerClick(int index)
    {
        if (index == 0)
        {
            // index is an int, so += appends its digit; for example, clicks 0, 1, 0 build "010".
            m_MyKey += index;
            clickleft++;
            m_Trans.DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);
        }
        else if (index == 1)
        {
            m_MyKey += index;
            clickright++;
            m_Trans.DORotate(new Vector3(0, 0, -m_Power), 0.1f, RotateMode.LocalAxisAdd);
        }

        // Checking waits until both directions are used and one of them twice (for example left,
        // left, right), so a wrong one- or two-click prefix is not reset yet.
        if ((clickleft >= 2 && clickright >= 1) || (clickright >= 2 && clickleft >= 1))
        {
            for (int i = 0; i < m_MyKey.Length; i++)
            {
                // An entry longer than m_Key also counts as a mismatch.
                if (i >= m_Key.Length || m_MyKey[i] != m_Key[i])
                {
                    m_Triggers[0].raycastTarget = false;
                    m_Triggers[1].raycastTarget = false;
                    // DOComplete finishes pending click rotations so the return tween starts from
                    // the final angle.
                    m_Trans.DOComplete();
                    // Triggers stay non-raycastable during the one-second return, so no click can
                    // add to a key that is about to be cleared; the state is wiped only in
                    // OnComplete.
                    m_Trans.DORotate(new Vector3(0, 0, 0), 1f, RotateMode.Fast).OnComplete(() =>
                    {
                        m_Triggers[0].raycastTarget = true;
                        m_Triggers[1].raycastTarget = true;
                        m_MyKey = string.Empty;
                        clickleft = 0;
                        clickright = 0;
                    });
                    return;
                }
            }
        }

        // Opens when every entered character equals m_Key at the same position.
        if (isAuto && m_MyKey.Length >= m_Key.Length)
        {
            for (int i = 0; i < m_MyKey.Length; i++)
            {
                if (m_MyKey[i] != m_Key[i])
                {
                    return;
                }
            }
            LockOpen();
        }
    }

    /// <summary>
    /// Manual check: resets on a mismatched or overlong entry, and opens only when the entry
    /// matches m_Key in full.
    /// </summary>
    public void IsManual()
    {
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (i >= m_Key.Length || m_MyKey[i] != m_Key[i])
            {
                m_Triggers[0].raycastTarget = false;
                m_Triggers[1].raycastTarget = false;
                m_Trans.DOComplete();
                m_Trans.DORotate(new Vector3(0, 0, 0), 1f, RotateMode.Fast).OnComplete(() =>
                {
                    m_Triggers[0].raycastTarget = true;
                    m_Triggers[1].raycastTarget = true;
                    m_MyKey = string.Empty;
                    clickleft = 0;
                    clickright = 0;
                });
                return;
            }
        }

        // After the loop above, the entry cannot be longer than m_Key, so this holds only when its
        // length equals m_Key.Length exactly.
        if (m_MyKey.Length >= m_Key.Length)
        {
            for (int i = 0; i < m_MyKey.Length; i++)
            {
                if (m_MyKey[i] != m_Key[i])
                {
                    for (int j = 0; j < m_MyKey.Length; j++)
                    {
                        if (m_MyKey[j] != m_Key[j])
                        {
                            m_Triggers[0].raycastTarget = false;
                            m_Triggers[1].raycastTarget = false;
                            m_Trans.DOComplete();
                            m_Trans.DORotate(new Vector3(0, 0, 0), 1f, RotateMode.Fast).OnComplete(() =>
                            {
                                m_Triggers[0].raycastTarget = true;
                                m_Triggers[1].raycastTarget = true;
                                m_MyKey = string.Empty;
                                clickleft = 0;
                                clickright = 0;
                            });
                            return;
                        }
                    }
                    return;
                }
            }
            LockOpen();
        }

    }
}
