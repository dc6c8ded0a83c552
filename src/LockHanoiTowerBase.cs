/*
 * Runs a tower-style lock where pieces are dragged between columns. OpenInit parks each part in
 * the column whose m_Key lists it and disables dragging. CloseInit builds each column's drop box
 * from its layout rect and initialises the pieces already in each column's list. After a drag,
 * ChargeMove tests the drop point against those boxes, moves the piece from its old column list to
 * the new one, re-enables the new top of the old column and disables the piece now under it.
 * ChargeCorrect then opens the lock when every column holds its configured pieces in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
//汉诺塔竖列信息
public class LockHaoiTowerInfo
{
    public RectTransform m_VerticalLayout;
    /// <summary>
    /// Indices into m_Parts that belong in this column, in stacking order with index 0 first, as
    /// compared against m_MyKey in ChargeCorrect.
    /// </summary>
    public int[] m_Key;
    /// <summary>
    /// Pieces currently in the column; the last entry is the one kept draggable, so it acts as the
    /// top of the stack.
    /// </summary>
    public List<HanoiTowerPart> m_MyKey;
    /// <summary>
    /// World-space corners of the column's drop box, filled by CloseInit.
    /// </summary>
    internal Vector2 m_MaxPos, m_MinPos;
}

//   汉诺塔
public class LockHanoiTowerBase : LockBase
{
    public LockHaoiTowerInfo[] m_Infos;

    public HanoiTowerPart[] m_Parts;

    private RectTransform m_Trans;
    protected override void OpenInit()
    {
        for (int i = 0; i < m_Parts.Length; i++)
        {
            m_Parts[i].Init();
            m_Parts[i].m_Trigger.raycastTarget = false;
        }
        for (int i = 0; i < m_Infos.Length; i++)
        {
            LockHaoiTowerInfo info = m_Infos[i];
            for (int j = 0; j < info.m_Key.Length; j++)
            {
                // Parenting to the layout lets it arrange the pieces; parts not listed in any
                // column keep their current parent.
                m_Parts[info.m_Key[j]].m_trans.SetParent(info.m_VerticalLayout);
            }
        }
        base.OpenInit();
    }

    protected override void CloseInit()
    {
        m_Trans = GetComponent<RectTransform>();
        // The canvas scale converts the layout's sizeDelta into the same world units as its
        // position.
        Vector2 scale = GameObject.FindWithTag("MainCamera").GetComponent<Canvas>().transform.localScale;
        for (int i = 0; i < m_Infos.Length; i++)
        {
            //以中心点定义方框
            Vector2 center = m_Infos[i].m_VerticalLayout.position;
            // Uses half the width and three quarters of the height: a 200x400 layout at scale 0.01
            // centred at (0,0) gives a box from (-1,-3) to (1,3).
            Vector2 offset = new Vector2(m_Infos[i].m_VerticalLayout.sizeDelta.x * scale.x * 0.5f, m_Infos[i].m_VerticalLayout.sizeDelta.y * scale.y * 0.75f);
            m_Infos[i].m_MinPos = center - offset;
            m_Infos[i].m_MaxPos = center + offset;

            //初始化柱子上的物体
            for (int j = 0; j < m_Infos[i].m_MyKey.Count; j++)
            {
                m_Infos[i].m_MyKey[j].Init();
            }
        }

        base.CloseInit();
    }

    public override void LockOpen()
    {
        //禁用所有块的点击
        for (int i = 0; i < m_Parts.Length; i++)
        {
            m_Parts[i].m_Trigger.raycastTarget = false;
        }
        base.LockOpen();
    }

    //碰撞检测，玩家滑动汉诺塔块后调用此函数
    public void ChargeMove(HanoiTowerPart Item)
    {
        //设置这个碰撞块所属的位置，-1为无效，其他数值意味着被放在具体的格子里
        Vector2 curPos = Item.m_trans.position;
        int key = -1;
        //检索所有列信息
        for (int i = 0; i < m_Infos.Length; i++)
        {
            //判断是否在此列的x轴区域内   小于左边界无需找了  大于右边界继续找下一列，否则是此列
            if (curPos.x < m_Infos[i].m_MinPos.x)
            {
                // Columns after this one are never checked, so m_Infos is expected in
                // left-to-right order; where boxes overlap, the last matching column wins.
                break;
            }
            if (curPos.x > m_Infos[i].m_MaxPos.x)
            {
                continue;
            }
            key = i;
        }
        //表示非法滑动
        if (key == -1)
        {
            // A drop outside every column returns before any list is touched, so the piece's
            // column bookkeeping stays as it was.
            return;
        }
        //判断是否落在y轴区域内
        if (curPos.y < m_Infos[key].m_MinPos.y || curPos.y > m_Infos[key].m_MaxPos.y)
        {
            return;
        }
        //此物体此时所在的列
        int temKey = Item.m_ColIndex;
        // Remove comes before Add, so a drop back onto the same column ends with the piece
        // re-appended as its top.
        m_Infos[temKey].m_MyKey.Remove(Item);
        //原来列中最上方的物体恢复可拖动
        if (m_Infos[temKey].m_MyKey.Count > 0)
        {
            m_Infos[temKey].m_MyKey[m_Infos[temKey].m_MyKey.Count - 1].m_Trigger.raycastTarget = true;
        }

        //把物体添加到指定的列表中，并且替换其父对象
        m_Infos[key].m_MyKey.Add(Item);
        Item.m_ColIndex = key;
        Item.m_trans.SetParent(m_Infos[key].m_VerticalLayout);
        // The piece becomes the layout's first child while being the last list entry, so child
        // order runs opposite to list order.
        Item.m_trans.SetAsFirstSibling();

        //设置下方的物体不可拖动
        if (m_Infos[key].m_MyKey.Count >= 2)
        {
            m_Infos[key].m_MyKey[m_Infos[key].m_MyKey.Count - 2].m_Trigger.raycastTarget = false;
        }

        ChargeCorrect();
    }

    public void ChargeCorrect()
    {
        for (int i = 0; i < m_Infos.Length; i++)
        {
            //判断每一个柱子的数量都是正常的
            if (m_Infos[i].m_Key.Length != m_Infos[i].m_MyKey.Count)
            {
                return;
            }
            //判断每根柱子的放置顺序都是正常的
            for (int j = 0; j < m_Infos[i].m_Key.Length; j++)
            {
                // Compares the configured part index with each piece's own m_Key, so the layout
                // OpenInit builds only counts as solved when a part's m_Key equals its index in
                // m_Parts.
                if (m_Infos[i].m_Key[j] != m_Infos[i].m_MyKey[j].m_Key)
                {
                    return;
                }
            }
        }
        //解锁通关
        LockOpen();
    }
}
