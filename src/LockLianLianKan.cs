/*
 * Runs a pair-matching lock. CloseInit gives trigger i the sprite m_LLKSprites[m_Keys[i]], and
 * clicks then pick two triggers. If their keys are equal, both triggers are hidden and their keys
 * set to -1. The selected trigger turns grey, clicking it again unselects it, and a mismatch moves
 * the selection to the newly clicked trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockLianLianKan : LockBase
{
    //通关条件：把所有图片消除
    private int[] m_Keys = new int[] { 2, 0, 1, 4, 3, 1, 2, 0, 3, 4, 4, 1, 0, 0, 2, 3, 2, 3, 0, 2, 1, 2, 1, 4, 1, 1, 4, 3, 2, 3, 0, 0, 4, 4, 2, 0, 4, 1, 3, 3 };
    //当前点击的哪个
    private int m_NowSelect = -1;
    public Sprite[] m_LLKSprites;            //每个sprite对应的索引

    protected override void CloseInit()
    {
        base.CloseInit();
        //初始化trigger们的图片
        for(int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].sprite = m_LLKSprites[m_Keys[i]];
        }
    }

    public override void Btn_TriggerClick(int index)
    {
		if (m_NowSelect == -1) { // 第一次点击
			m_NowSelect = index;
			m_Triggers [index].color = Color.grey;
			return;
		} else if(index == m_NowSelect){ // 重复点击
			m_NowSelect = -1;
			m_Triggers [index].color = Color.white;
			return;
		}
		//有消除
		if (m_Keys [m_NowSelect] == m_Keys [index]) {
			m_Triggers [m_NowSelect].HideQuick (false);
			m_Triggers [index].HideQuick (false);
			m_Keys [m_NowSelect] = m_Keys [index] = -1;
			m_NowSelect = -1;
			//判断全部消除完毕
			int sum = 0;
			for(int i = 0; i < m_Keys.Length; i++)
			{
				sum += m_Keys[i];
			}
			// Keys are 0 to 4, or -1 once cleared, so the 40 keys add up to -40 only when every
			// one is cleared.
			if (sum == -40) {
                LockOpen();
			}
		} else{//没有消除，亮灰色
			m_Triggers [m_NowSelect].color = Color.white;
			m_Triggers [index].color = Color.grey;
			m_NowSelect = index;
		}
    }
}
