/*
 * Hexagon ring puzzle. FirstKey holds a 0 or 1 for each dot, shown by SetSprite, and three rings
 * each list six dot indices in the order they rotate. Triggers 2 to 4 select rings 0 to 2, showing
 * that hexagon and hiding the others. Triggers 0 and 1 rotate the selected ring's values one place
 * left or right. After every click, selections included, FirstKey is compared with m_TrueKey, and
 * the lock opens on a full match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockRotateHexagon : LockBase
{
    public Image[] dot;
    public Image[] hexagon;
    public Sprite[] dotSprite;

    /// <summary>
    /// Current value of each dot, changed in place by the rotations; its length must cover every
    /// index the rings use.
    /// </summary>
    public int[] FirstKey;
    public int[] m_TrueKey;

    //情况一
    //0 1 2 3 4 5
    public int[] hexagonDot1;

    //情况二
    //1 2 3 4 5 0
    public int[] hexagonDot2;

    //情况三
    //0 3 4 5 1 2
    public int[] hexagonDot3;

    /// <summary>
    /// All false at start, so rotate clicks do nothing until a ring has been selected.
    /// </summary>
    private bool[] isSelect = new bool[3];
    protected override void CloseInit()
    {
        base.CloseInit();
        SetSprite();
    }
    public override void Btn_TriggerClick(int index)
    {
        if (index == 0)
        {
            if (isSelect[0])
            {
                LeftRotate(hexagonDot1);
            }
            else if (isSelect[1])
            {
                LeftRotate(hexagonDot2);
            }
            else if (isSelect[2])
            {
                LeftRotate(hexagonDot3);
            }
        }
        else if (index == 1)
        {
            if (isSelect[0])
            {
                RightRotate(hexagonDot1);
            }
            else if (isSelect[1])
            {
                RightRotate(hexagonDot2);
            }
            else if (isSelect[2])
            {
                RightRotate(hexagonDot3);
            }

        }
        else if (index == 2)
        {
            for (int i = 0; i < hexagon.Length; i++)
            {
                // index - 2 maps trigger 2 to hexagon 0, and the loop leaves only the chosen ring
                // selected.
                if (i == index - 2)
                {
                    hexagon[i].Visiable();
                    isSelect[i] = true;
                }
                else
                {
                    hexagon[i].InVisiable();
                    isSelect[i] = false;
                }

            }

        }
        else if (index == 3)
        {
            for (int i = 0; i < hexagon.Length; i++)
            {
                if (i == index - 2)
                {
                    hexagon[i].Visiable();
                    isSelect[i] = true;
                }
                else
                {
                    hexagon[i].InVisiable();
                    isSelect[i] = false;
                }

            }

        }
        else if (index == 4)
        {
            for (int i = 0; i < hexagon.Length; i++)
            {
                if (i == index - 2)
                {
                    hexagon[i].Visiable();
                    isSelect[i] = true;
                }
                else
                {
                    hexagon[i].InVisiable();
                    isSelect[i] = false;
                }
            }
        }

        // Only the first m_TrueKey.Length dots take part in the comparison.
        for (int i = 0; i < m_TrueKey.Length; i++)
        {
            if (FirstKey[i] != m_TrueKey[i])
            {
                return;
            }
        }
        LockOpen();
    }
    /// <summary>
    /// Shifts each value to the previous ring position and wraps the first to the last: values a b
    /// c d e f at the ring's six positions become b c d e f a.
    /// </summary>
    private void LeftRotate(int[] hexagonDot)
    {
        int number = 0;
        // Only the first six entries of the ring array are used, so it needs at least six.
        for (int i = 0; i < 6; i++)
        {
            if (i == 0)
            {
                number = FirstKey[hexagonDot[i]];
                FirstKey[hexagonDot[i]] = FirstKey[hexagonDot[i + 1]];
                continue;
            }
            if (i == 5)
            {
                FirstKey[hexagonDot[i]] = number;
                continue;
            }
            else
            {
                FirstKey[hexagonDot[i]] = FirstKey[hexagonDot[i + 1]];
                continue;
            }


        }
        SetSprite();
    }

    /// <summary>
    /// Inverse of LeftRotate: walking back from the end, each value moves to the next position and
    /// the last wraps to the front, so a b c d e f becomes f a b c d e.
    /// </summary>
    private void RightRotate(int[] hexagonDot)
    {
        int number = 0;
        for (int i = 5; i >= 0; i--)
        {
            if (i == 5)
            {
                number = 0;
                number = FirstKey[hexagonDot[i]];
                continue;
            }
            if (i == 0)
            {
                FirstKey[hexagonDot[i + 1]] = FirstKey[hexagonDot[i]];
                FirstKey[hexagonDot[i]] = number;
                continue;
            }
            else
            {
                FirstKey[hexagonDot[i + 1]] = FirstKey[hexagonDot[i]];
                continue;
            }


        }
        SetSprite();
    }


    /// <summary>
    /// Values other than 0 or 1 leave that dot's sprite unchanged.
    /// </summary>
    private void SetSprite()
    {
        for (int i = 0; i < dot.Length; i++)
        {
            if (FirstKey[i] == 0)
            {
                dot[i].sprite = dotSprite[0];
            }
            else if (FirstKey[i] == 1)
            {
                dot[i].sprite = dotSprite[1];
            }
        }
    }
}
