/*
 * Color mixing lock. Triggers 0 to 2 select one color, and the selected button is raised. Trigger
 * 3 mixes that color into colorNumber and shows only Color[colorNumber - 1]. A single color gives
 * 1, 2 or 3, two colors give 5, 6 or 7, and adding button 2's color to 7 gives 4. Each of those
 * four mixes makes one entry of ColorTrigger clickable, once; any other combination calls
 * PickReset.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockClickInvitro : LockBase
{
    public Image[] Color;

    public Image[] ColorTrigger;

    //存放被选中的颜色
    int colorNumber = 0;

    //记录三个颜色按钮是否被选中
    bool[] isClick = new bool[3];

    //记录颜色按钮是否可选
    bool[] isPick = new bool[4];

    /// <summary>
    /// Only one color button is selected at a time: selecting one raises it and lowers the other
    /// two.
    /// </summary>
    public override void Btn_TriggerClick(int index)
    {
        //未选择确定按钮
        if (index < 3)
        {
            //设置按下按钮的选中效果
            for (int i = 0; i < 3; i++)
            {
                if (i != index)
                {
                    DownPos(m_Triggers[i].transform);
                    isClick[i] = false;
                }
                else
                {
                    UpPos(m_Triggers[i].transform);
                    isClick[i] = true;
                }
            }
        }
        else if (index == 3)
        {
            // Mixing with no color selected does nothing.
            if (!isClick[0] && !isClick[1] && !isClick[2])
                return;
            if (isClick[0])
            {
                if (colorNumber == 0)
                {
                    colorNumber = 1;
                    HideColor(colorNumber);
                }
                else if (colorNumber == 2)
                {
                    // Example: select button 1 and mix, which gives colorNumber 2; then select
                    // button 0 and mix. colorNumber becomes 5, Color[4] is shown and
                    // ColorTrigger[1] becomes clickable.
                    colorNumber = 5;
                    HideColor(colorNumber);
                    // isPick makes each trigger become clickable only once. PickReset leaves
                    // isPick and any triggers already enabled unchanged.
                    if (!isPick[1])
                    {
                        ColorTrigger[1].raycastTarget = true;
                        isPick[1] = true;
                    }
                }
                else if (colorNumber == 3)
                {
                    colorNumber = 7;
                    HideColor(colorNumber);
                    if (!isPick[3])
                    {
                        ColorTrigger[3].raycastTarget = true;
                        isPick[3] = true;
                    }
                }
                else
                {
                    //触发意外重置
                    PickReset();
                }

            }
            else if (isClick[1])
            {
                if (colorNumber == 0)
                {
                    colorNumber = 2;
                    HideColor(colorNumber);
                }
                else if (colorNumber == 1)
                {
                    colorNumber = 5;
                    HideColor(colorNumber);
                    if (!isPick[1])
                    {
                        ColorTrigger[1].raycastTarget = true;
                        isPick[1] = true;
                    }
                }
                else if (colorNumber == 3)
                {
                    colorNumber = 6;
                    HideColor(colorNumber);
                    if (!isPick[2])
                    {
                        ColorTrigger[2].raycastTarget = true;
                        isPick[2] = true;
                    }
                }
                else
                {
                    //触发意外重置
                    PickReset();
                }
            }
            else if (isClick[2])
            {
                if (colorNumber == 0)
                {
                    colorNumber = 3;
                    HideColor(colorNumber);
                }
                else if (colorNumber == 1)
                {
                    colorNumber = 7;
                    HideColor(colorNumber);
                    if (!isPick[3])
                    {
                        ColorTrigger[3].raycastTarget = true;
                        isPick[3] = true;
                    }
                }
                else if (colorNumber == 2)
                {
                    colorNumber = 6;
                    HideColor(colorNumber);
                    if (!isPick[2])
                    {
                        ColorTrigger[2].raycastTarget = true;
                        isPick[2] = true;
                    }
                }
                else if (colorNumber == 7)
                {
                    // Only button 2 extends a mix past two colors: 7 with button 2 gives 4 and
                    // enables ColorTrigger[0]. A repeated color, such as button 0 on colorNumber
                    // 1, falls through to PickReset.
                    colorNumber = 4;
                    HideColor(colorNumber);
                    if (!isPick[0])
                    {
                        ColorTrigger[0].raycastTarget = true;
                        isPick[0] = true;
                    }
                }
                else
                {
                    //触发意外重置
                    PickReset();
                }
            }
        }
    }
    /// <summary>
    /// Buttons tween over 0.2 s to local y 120 when selected and back to 75 otherwise.
    /// </summary>
    void UpPos(Transform pos)
    {
        pos.DOLocalMoveY(120, 0.2f);
    }
    void DownPos(Transform pos)
    {
        pos.DOLocalMoveY(75, 0.2f);
    }
    void HideColor(int number)
    {
        for (int i = 0; i < Color.Length; i++)
        {
            // Exactly one swatch, Color[number - 1], stays shown; number 0 hides them all, because
            // no index equals -1.
            if (i != (number - 1))
                Color[i].HideQuick();
            else
                Color[i].ShowQuick();
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void PickReset()
    {
        //重置为未被选中状态
        for (int i = 0; i < 3; i++)
        {
            // Lowers all buttons, hides the swatches and clears the selection and mix, so the
            // player starts over from colorNumber 0.
            DownPos(m_Triggers[i].transform);
        }
        //隐藏颜色显示
        for (int i = 0; i < Color.Length; i++)
        {
            Color[i].HideQuick();
        }
        //取消三个按钮选中
        for (int i = 0; i < isClick.Length; i++)
        {
            isClick[i] = false;
        }
        //清空颜色记录
        colorNumber = 0;
    }
}
