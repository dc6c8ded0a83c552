/*
 * Draws five colored lines and lets the player swap where they end by tapping two end slots; the
 * lock opens when every color reaches its target slot. Down[c] holds the slot that color c
 * currently ends in, and Up only lists the color rows 0 to 4 in order. CloseInit draws the
 * scrambled start. Each pair of taps swaps two entries of Down, redraws all five colors and
 * compares Down with TrueKey.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 交换线
/// </summary>
public class LockClickExangeLine : LockBase
{
    //线的颜色
    public Image[] red;
    public Image[] blue;
    public Image[] orange;
    public Image[] green;
    public Image[] yellow;

    //是否切换
    bool isChange = false;

    //第一次点击的序号
    int Beforeindex = 0;

    //互换中间缓存
    int MidKey = 0;

    //初始化无偏移数据
    int[] Up = new int[] { 0, 1, 2, 3, 4 };

    //正确答案数组
    public int[] TrueKey;

    //初始化偏移数据
    int[] Down = new int[] { 4, 0, 3, 1, 2};
    /// <summary>
    /// Draws the starting layout: with Down = {4, 0, 3, 1, 2}, red shows its image 4, blue its
    /// image 0, orange its image 3, and so on.
    /// </summary>
    protected override void CloseInit()
    {
        base.CloseInit();
        for (int i = 0; i < 5; i++)
        {
            SwitchLine(Up[i], Down[i]);
        }
    }

  

    /// <summary>
    /// Taps alternate between picking a slot and swapping with it. Tapping the same slot twice
    /// swaps it with itself and leaves the layout unchanged. The solved check runs after every tap,
    /// including the first tap of a pair.
    /// </summary>
    public override void Btn_TriggerClick(int index)
    {
        //第一次点击
        if (!isChange)
        {
            //设置为切换交互
            isChange = !isChange;
            //记录点击数据
            Beforeindex = index;
        }
        //第二次点击
        else if (isChange)
        {
            //关闭交互
            isChange = !isChange;
            //互换点击的数据
            MidKey = Down[index];
            // Example: from {4, 0, 3, 1, 2}, tapping slot 0 and then slot 1 gives {0, 4, 3, 1, 2},
            // so red now ends in slot 0 and blue in slot 4.
            Down[index] = Down[Beforeindex];
            Down[Beforeindex] = MidKey;
	        for (int i = 0; i < 5; i++)
	        {
				SwitchLine (Up [i], Down [i]);
	        }
	        
        }
        // Only the first TrueKey.Length entries of Down are compared with the answer.
        for (int i = 0; i < TrueKey.Length; i++) 
        {
			if (Down [i] != TrueKey [i])
				return;
        }
		LockOpen ();
    }


    /// <summary>
    /// 交换不同列线的颜色显示
    /// </summary>
    /// <param name="up">第一组数据</param>
    /// <param name="down">第二组数据</param>
    void SwitchLine(int up,int down)
    {
        // up picks the color's image array and down picks the single image in it that stays
        // visible; an up outside 0 to 4 draws nothing.
        switch (up)
        {
            case 0:
                for (int i = 0; i < 5; i++)
                {
                    if (i == down)
                        red[i].Visiable();
                    else
                        red[i].InVisiable();
                }
                break;
            case 1:
                for (int i = 0; i < 5; i++)
                {
                    if (i == down)
                        blue[i].Visiable();
                    else
                        blue[i].InVisiable();
                }
                break;
            case 2:
                for (int i = 0; i < 5; i++)
                {
                    if (i == down)
                        orange[i].Visiable();
                    else
                        orange[i].InVisiable();
                }
                break;
            case 3:
                for (int i = 0; i < 5; i++)
                {
                    if (i == down)
                        green[i].Visiable();
                    else
                        green[i].InVisiable();
                }
                break;
            case 4:
                for (int i = 0; i < 5; i++)
                {
                    if (i == down)
                        yellow[i].Visiable();
                    else
                        yellow[i].InVisiable();
                }
                break;
            default:
                break;
        }
    }
}
