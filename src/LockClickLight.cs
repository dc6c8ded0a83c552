/*
 * Lights-out lock on nine triggers grouped as 0–2, 3–5 and 6–8. Tapping a trigger flips it, its
 * neighbors one index away within the same group, and its neighbors three indices away. Each flip
 * updates lighton and sets the trigger's sprite to replaceSprites[0] for false or
 * replaceSprites[1] for true. The lock opens when every trigger shows replaceSprites[1]. Awake
 * allocates lighton, OnOpen lights the starting pattern, and Btn_TriggerClick applies moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockClickLight : LockBase
{
    //存放替换颜色
    public Sprite[] replaceSprites;

    //当前状态
    bool[] lighton;

    /// <summary>
    /// Counts the triggers showing replaceSprites[1]; it is reset at the start of every tap.
    /// </summary>
    int litCount;
    /// <summary>
    /// lighton must exist before OnOpen or a tap uses it, and every entry starts false.
    /// </summary>
    private void Awake()
    {
        lighton = new bool[m_Triggers.Length];

    }
    /// <summary>
    /// Each branch lists the flips for one index. Corners flip three triggers, edges four and index
    /// 4 five. Any index above 7 takes the final branch, so only indices 0 to 8 map to a proper
    /// move.
    /// </summary>
    public override void Btn_TriggerClick(int index)
    {
        litCount = 0;
        
        // Index 0 flips 0, 1 and 3.
        if (index == 0)
        {   //这个点
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //右边左右
            lighton[index + 1] = !lighton[index + 1];
            ChangeColor(m_Triggers[index + 1],lighton[index + 1]);
            //下边上下
            lighton[index + 3] = !lighton[index + 3];
            ChangeColor(m_Triggers[index + 3], lighton[index + 3]);

        }
        else if (index == 1)
        {   //这个点
            // Index 1 flips 1, 2, 0 and 4.
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //右边左右
            lighton[index + 1] = !lighton[index + 1];
            ChangeColor(m_Triggers[index+1], lighton[index+1]);
            //左边左右
            lighton[index - 1] = !lighton[index - 1];
            ChangeColor(m_Triggers[index - 1], lighton[index - 1]);
            //下边上下
            lighton[index + 3] = !lighton[index + 3];
            ChangeColor(m_Triggers[index + 3], lighton[index + 3]);

        }
        else if (index == 2)
        {   //这个点
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //左边左右
            lighton[index -1] = !lighton[index - 1];
            ChangeColor(m_Triggers[index - 1], lighton[index - 1]);
            //下边上下
            lighton[index + 3] = !lighton[index + 3];
            ChangeColor(m_Triggers[index + 3], lighton[index + 3]);

        }
        else if (index == 3)
        {   //这个点
            // Index 3 flips 3, 6, 4 and 0.
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //下边上下
            lighton[index + 3] = !lighton[index + 3];
            ChangeColor(m_Triggers[index + 3], lighton[index + 3]);
            //上边上下
            lighton[index + 1] = !lighton[index + 1];
            ChangeColor(m_Triggers[index + 1], lighton[index + 1]);
            //右边左右
            lighton[index - 3] = !lighton[index - 3];
            ChangeColor(m_Triggers[index -3], lighton[index - 3]);

        }
        else if (index == 4)
        {   //这个点
            // Example: from the OnOpen pattern, where 0, 3, 4, 5 and 7 are lit, tapping 4 flips 4,
            // 7, 5, 3 and 1, leaving only 0 and 1 lit.
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //下边上下
            lighton[index + 3] = !lighton[index + 3];
            ChangeColor(m_Triggers[index + 3], lighton[index + 3]);
            //上边上下
            lighton[index + 1] = !lighton[index + 1];
            ChangeColor(m_Triggers[index + 1], lighton[index + 1]);
            //左边左右
            lighton[index - 1] = !lighton[index - 1];
            ChangeColor(m_Triggers[index - 1], lighton[index - 1]);
            //右边左右
            lighton[index - 3] = !lighton[index - 3];
            ChangeColor(m_Triggers[index - 3], lighton[index - 3]);

        } 
        else if (index == 5)
        {   //这个点
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //下边上下
            lighton[index + 3] = !lighton[index + 3];
            ChangeColor(m_Triggers[index + 3], lighton[index + 3]);
            //左边左右
            lighton[index - 1] = !lighton[index - 1];
            ChangeColor(m_Triggers[index - 1], lighton[index - 1]);
            //右边左右
            lighton[index - 3] = !lighton[index - 3];
            ChangeColor(m_Triggers[index - 3], lighton[index - 3]);

        }
        else if (index == 6)
        {   //这个点
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //上边上下
            lighton[index + 1] = !lighton[index + 1];
            ChangeColor(m_Triggers[index + 1], lighton[index + 1]);
            //右边左右
            lighton[index - 3] = !lighton[index - 3];
            ChangeColor(m_Triggers[index - 3], lighton[index - 3]);

        }
        else if (index == 7)
        {   //这个点
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //上边点
            lighton[index + 1] = !lighton[index + 1];
            ChangeColor(m_Triggers[index + 1], lighton[index + 1]);
            //左边左右
            lighton[index - 1] = !lighton[index - 1];
            ChangeColor(m_Triggers[index - 1], lighton[index - 1]);
            //右边左右
            lighton[index - 3] = !lighton[index - 3];
            ChangeColor(m_Triggers[index - 3], lighton[index - 3]);

        }
        else
        {   //这个点
            // Index 8 flips 8, 7 and 5.
            lighton[index] = !lighton[index];
            ChangeColor(m_Triggers[index], lighton[index]);
            //上边上下
            lighton[index - 1] = !lighton[index - 1];
            ChangeColor(m_Triggers[index - 1], lighton[index - 1]);
            //左边左右
            lighton[index - 3] = !lighton[index - 3];
            ChangeColor(m_Triggers[index - 3], lighton[index - 3]);

        }
        // The win test reads each trigger's sprite, not lighton. It loops over lighton.Length,
        // which equals m_Triggers.Length after Awake.
        for (int i = 0; i < lighton.Length; i++)
        {
            if (m_Triggers[i].sprite == replaceSprites[1])
            {
                litCount++;
            }
        }
        // litCount equals the trigger count only when every trigger shows replaceSprites[1].
        if (litCount == m_Triggers.Length)
            LockOpen();
    }
    /// <summary>
    /// replaceSprites needs at least two entries: index 0 for false and index 1 for true.
    /// </summary>
    void ChangeColor(Image button,bool isLit)
    {
        if (!isLit)
        {
            button.sprite  = replaceSprites[0];
        }
        else
        {
            button.sprite = replaceSprites[1];
        }
    }

    /// <summary>
    /// Sets triggers 0, 3, 4, 5 and 7 to true without flipping any neighbors. Entries that are
    /// already true stay true, and no solved check runs here.
    /// </summary>
    public void OnOpen()
    {
        lighton[0] = true;
        lighton[3] = true;
        lighton[4] = true;
        lighton[5] = true;
        lighton[7] = true;
        ChangeColor(m_Triggers[0], lighton[0]);
        ChangeColor(m_Triggers[3], lighton[3]);
        ChangeColor(m_Triggers[4], lighton[4]);
        ChangeColor(m_Triggers[5], lighton[5]);
        ChangeColor(m_Triggers[7], lighton[7]);
    }
}
