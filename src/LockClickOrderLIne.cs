/*
 * Path-drawing lock. Triggers toggle in and out of m_MyKey as a selection, while truenumber tracks
 * progress along a fixed sequence of trigger indices written into the branches. A click on the
 * next index in that sequence reveals the next image in LineImage. Any other click hides all
 * lines, clears the selection and progress, and flashes every trigger with clicks blocked. When
 * progress reaches the size of m_Key, the lock opens and the skip button is hidden.
 */
using Ease;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LockClickOrderLIne : LockBase
{
    public int NeedClick;

    Color blue = new Color(0.73f, 0.79f, 0.835f, 0f);
    int clickNumber = 0;
    public List<int> m_Key;
    List<int> m_MyKey = new List<int>();
    public Image[] LineImage;
    public GameObject skipButton;
    /// <summary>
    /// Number of sequence steps done. It also indexes LineImage, so LineImage needs one entry per
    /// step.
    /// </summary>
    int truenumber = 0;
    public override void Btn_TriggerClick(int index)
    {

        blue.r = 0.73f;
        blue.g = 0.79f;
        blue.b = 0.835f;
        blue.a = 0;

        if (m_MyKey.Contains(index))
        {
            m_MyKey.Remove(index);
            m_Triggers[index].color = blue;
        }
        else
        {
            m_MyKey.Add(index);
            m_Triggers[index].color = Color.grey;
        }

        // Example: at truenumber 0, clicking index 5 shows LineImage[0] and moves to step 1.
        // Clicking any other index, including an earlier step's index, takes the reset path.
        if (truenumber == 0 && index == 5)
        {
            Extension.ShowQuick(LineImage[truenumber]);
            truenumber++;
        }
        else if (truenumber == 1 && index == 6)
        {
            Extension.ShowQuick(LineImage[truenumber]);
            truenumber++;
        }
        else if (truenumber == 2 && index == 7)
        {
            Extension.ShowQuick(LineImage[truenumber]);
            truenumber++;
        }
        else if (truenumber == 3 && index == 4)
        {
            Extension.ShowQuick(LineImage[truenumber]);
            truenumber++;
        }
        else if (truenumber == 4 && index == 12)
        {
            Extension.ShowQuick(LineImage[truenumber]);
            truenumber++;
        }
        else if (truenumber == 5 && index == 16)
        {
            Extension.ShowQuick(LineImage[truenumber]);
            truenumber++;
        }

        else
        {
            // Reset path. It also clears the selection made by the toggle above, so no trigger
            // stays chosen.
            for (int i = 0; i < LineImage.Length; i++)
            {
                Extension.HideQuick(LineImage[i]);
            }
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_MyKey.Clear();
                truenumber = 0;
                for (int k = 0; k < m_Triggers.Length; k++)
                {
                    m_Triggers[k].raycastTarget = false;
                    int l = k;
                    m_Triggers[k].color = blue;
                    m_Triggers[k].DOColor(Color.black, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                    {
                        m_Triggers[l].raycastTarget = true;
                    });
                }
                return;
            }
        }

        // Only the size of m_Key is read here, not its contents.
        if (truenumber >= m_Key.Count)
        {
            LockOpen();
        }

    }
    /// <summary>
    /// Adds hiding the skip button to the base open behaviour.
    /// </summary>
    public override void LockOpen()
    {
        base.LockOpen();
        skipButton.SetActive(false);
    }
}
