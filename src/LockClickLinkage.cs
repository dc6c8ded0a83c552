/*
 * Sliding-block lock on an m_SizeX by m_SizeY grid. m_CheckBoard marks occupied cells with 1, and
 * each trigger's LockLinkageItem carries its cell (m_PosX, m_PosY), its size and its m_Type.
 * CloseInit builds the board. Each drag then runs DragBegin, which limits the block to one free
 * cell each way, DragMove, which clamps the position, and DragEnd, which snaps the block one cell,
 * shifts other items for types 1 and 2 and rewrites the board. The lock opens when seven listed
 * cells are empty and item 8 sits at (2, 1).
 */
using UnityEngine;

/// <summary>
/// Grid rows (m_PosY) grow downward while anchored y grows upward, so moving a block up the screen
/// lowers m_PosY. DragBegin must run first, because it sets m_trans, the start data and the drag
/// limits.
/// </summary>
public class LockClickLinkage : LockBase
{

    //定义网格大小，网格尺寸
    public int m_SizeX;
    public int m_SizeY;
    /// <summary>
    /// Size of one cell in anchored-position units.
    /// </summary>
    public float m_GridSize;
    //item数组
    LockLinkageItem[] m_AllItems;
    //碰撞检测数组
    int[,] m_CheckBoard;

    //需要清空的检测位置
    public int[] m_CheckBoardX;
    /// <summary>
    /// m_CheckBoardX[i] and m_CheckBoardY[i] pair up as one cell; the solved check reads the first
    /// seven pairs.
    /// </summary>
    public int[] m_CheckBoardY;

    //被拖拽的那个item的属性
    RectTransform m_trans;

    //被拖拽的那个item的区域性
    Vector2 m_regionPos;

    //item往x方向最小移动坐标
    float minX;

    //往x方向最大移动坐标
    float maxX;

    //item往y方向最小移动坐标 
    float minY;

    //往y方向最大移动坐标
    float maxY;

    //保存拖拽前的数组坐标X
    int m_ItemBeginX;

    //保存拖拽前的数组坐标Y
    int m_ItemBeginY;
    //初始化
    protected override void CloseInit()
    {
        // Each item's Init runs before its position is used to mark the board.
        base.CloseInit();
        //初始化碰撞检测数组
        m_CheckBoard = new int[m_SizeX, m_SizeY];
        //初始化item数组
        m_AllItems = new LockLinkageItem[m_Triggers.Length];//新建
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            //获得item
            m_AllItems[i] = m_Triggers[i].GetComponent<LockLinkageItem>();
            //给item复初值
            m_AllItems[i].Init(this);
            //碰撞监测表中的对应位置标记为1
            m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 1;
            //标记出item占据区域的X方向元素，y方向元素
            for (int j = 1; j < m_AllItems[i].m_SizeX; j++)
            {
                // Marks the origin cell plus the cells along X and along Y from it, which covers
                // blocks one cell thick. The marked indices must stay inside the board.
                m_CheckBoard[m_AllItems[i].m_PosX + j, m_AllItems[i].m_PosY] = 1;
            }
            for (int j = 1; j < m_AllItems[i].m_SizeY; j++)
            {
                m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY + j] = 1;
            }
        }
    }
    //方块拖拽开始的方法
    public void DragBegin(LockLinkageItem Item)
    {
        //被拖拽physical属性
        m_trans = Item.GetComponent<RectTransform>();
        //保存拖拽前的方块坐标数据
        m_ItemBeginX = Item.m_PosX;
        // The start cell is kept so that DragEnd can move chained items onto it.
        m_ItemBeginY = Item.m_PosY;


        //–获取当前位置
        m_regionPos = m_trans.anchoredPosition;

        //向左可以移动的最远点
        //判断，如果item在数组最靠左位置，则不能左移
        int minregionX, maxregionX;
        // The range is at most one cell each way. A side opens only if the cell next to the origin
        // cell is inside the board and empty; only the origin cell's neighbors are tested.
        minregionX = maxregionX = Item.m_PosX;
        //判断左边是否为0
        //为0则当前方块的最左可移动数组（行）位置就在此item左边
        if (Item.m_PosX - 1 >= 0 && m_CheckBoard[Item.m_PosX - 1, Item.m_PosY] == 0)
        {
            minregionX--;
        }
        //向右可以移动的最远点
        if (Item.m_PosX + 1 < m_SizeX && m_CheckBoard[Item.m_PosX + 1, Item.m_PosY] == 0)
        {
            maxregionX++;
        }
        //x方向可移动的最小值 左边
        minX = m_trans.anchoredPosition.x - (Item.m_PosX - minregionX) * m_GridSize;
        //x方向可移动的最大值 右边
        maxX = m_trans.anchoredPosition.x + (maxregionX - Item.m_PosX) * m_GridSize;


        // Example: m_GridSize 100, anchored y 50, m_PosY 2, row 3 empty and row 1 occupied.
        // maxregionY becomes 3, so minY = 50 - 100 = -50, and maxY stays 50.
        int mixregionY, maxregionY;
        mixregionY = maxregionY = Item.m_PosY;
        if (Item.m_PosY - 1 >= 0 && m_CheckBoard[Item.m_PosX, Item.m_PosY - 1] == 0)
        {
            mixregionY--;
        }
        if (Item.m_PosY + 1 < m_SizeY && m_CheckBoard[Item.m_PosX, Item.m_PosY + 1] == 0)
        {
            maxregionY++;
        }
        //计算y方向可移动的最小值 最下
        minY = m_trans.anchoredPosition.y - (maxregionY - Item.m_PosY) * m_GridSize;
        //计算y方向可移动的最大值 最上
        maxY = m_trans.anchoredPosition.y + (Item.m_PosY - mixregionY) * m_GridSize;

    }
    //方块移动
    //Item 拖拽中的条属性，delta 拖拽中的偏移量
    public void DragMove(LockLinkageItem Item, Vector2 Delta)
    {
        //限制物体拖动范围
        m_trans.anchoredPosition = new Vector2(Mathf.Clamp(m_trans.anchoredPosition.x + Delta.x, minX, maxX), Mathf.Clamp(m_trans.anchoredPosition.y + Delta.y, minY, maxY));
    }
    //拖拽结束
    public void DragEnd(LockLinkageItem Item)
    {
        //水平方向位移大小
        float moveX = m_trans.anchoredPosition.x - m_regionPos.x;
        //竖直方向位移大小
        float moveY = m_trans.anchoredPosition.y - m_regionPos.y;
        /////if语句用来判断方块的拖拽方向
        if (Mathf.Abs(moveX) < 10 && Mathf.Abs(moveY) >= 10)//垂直方向
        {
            //如果当前方块为竖条，它的y位移之前的节点依次向下移动，替换当前点位置
            if (Item.m_Type == 2)//类型检索
            {
                //先操作ui位置
                for (int i = 0; i < m_Triggers.Length - 1; i++)
                {
                    // This branch handles a vertical drop: under 10 units across and at least 10
                    // up or down. For a type 2 block with n triggers, triggers 0 to n-3 take the
                    // next trigger's position and trigger n-2 takes the start position. That start
                    // is read from m_regionPos before it is changed below.
                    if (i != m_Triggers.Length - 2)
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_Triggers[i + 1].GetComponent<RectTransform>().anchoredPosition;
                    else
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_regionPos;
                }
                //如果当前方块为Y分区最后一个值（除了当前竖条）则将当前位置与初始值交换
                for (int i = 0; i < m_Triggers.Length - 1; i++)
                {
                    // Grid positions follow the same shift. Each item's old origin cell is
                    // cleared, item i takes item i+1's cell, and item n-2 takes the saved start
                    // cell.
                    if (i != m_Triggers.Length - 2)
                    {
                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;

                        //item数组操作
                        m_AllItems[i].m_PosX = m_AllItems[i + 1].m_PosX;
                        m_AllItems[i].m_PosY = m_AllItems[i + 1].m_PosY;
                    }
                    else
                    {
                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;
                        //item数组操作
                        m_AllItems[i].m_PosX = m_ItemBeginX;
                        m_AllItems[i].m_PosY = m_ItemBeginY;
                    }
                }
            }
            //如果当前方块为横向方块
            else if (Item.m_Type == 1)
            {
                //先操作UI界面
                for (int i = m_Triggers.Length - 1; i > 0; i--)
                {
                    // For a type 1 block the UI shift runs the other way. Triggers from the last
                    // down to 2 take the position of the one before, trigger 1 takes the start
                    // position, and trigger 0 stays in place.
                    if (i != 1)
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_Triggers[i - 1].GetComponent<RectTransform>().anchoredPosition;
                    else
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_regionPos;
                }
                //先操作碰撞矩阵，再改变item类属性
                for (int i = m_Triggers.Length - 1; i > 0; i--)
                {
                    //相对位置为1
                    if (i == 1)
                    {

                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;
                        //item数组操作
                        m_AllItems[i].m_PosX = m_ItemBeginX;
                        // Grid positions follow the picture: item 1 takes the start cell, and every
                        // other item from the last down to 2 takes the cell of the item before it.
                        m_AllItems[i].m_PosY = m_ItemBeginY;
                    }
                    else if (i != 1)
                    {
                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;
                        //2在3后，3在4后，以此类推
                        m_AllItems[i].m_PosX = m_AllItems[i - 1].m_PosX;
                        m_AllItems[i].m_PosY = m_AllItems[i - 1].m_PosY;
                    }
                }
            }
            //y方向的移动大小
            int offsetY;
            // Any drop of 10 units or more snaps a full cell. With m_GridSize 100, moveY 40
            // gives Ceil(0.4) = 1 and moveY -40 gives Floor(-0.4) = -1. DragMove's clamp already
            // keeps moveY within one cell.
            if (moveY > 0)
                offsetY = Mathf.CeilToInt(moveY / m_GridSize);
            else
                offsetY = Mathf.FloorToInt(moveY / m_GridSize);
            if (offsetY >= 1)
                offsetY = 1;
            // m_regionPos becomes the snapped position, so the block lands exactly on a cell.
            m_regionPos.y += offsetY * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            //碰撞矩阵中原始矩阵位置清空
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                // Clears the block's cells down its length, then re-marks them at the new row. A
                // positive offsetY, which is up the screen, lowers m_PosY.
                m_CheckBoard[Item.m_PosX, Item.m_PosY + i] = 0;
            }
            //方块归位数学坐标
            Item.m_PosY -= offsetY;
            //碰撞矩阵中新矩阵位置标记
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                m_CheckBoard[Item.m_PosX, Item.m_PosY + i] = 1;
            }
            // Re-marks every item's origin cell, restoring cells that the chain shift cleared.
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 1;
            }
        }
        else if (Mathf.Abs(moveX) >= 10 && Mathf.Abs(moveY) < 10)
        {
            //如果当前方块为竖条，它的y位移之前的节点依次向下移动，替换当前点位置

            if (Item.m_Type == 2)//类型检索
            {
                //先操作ui位置
                for (int i = 0; i < m_Triggers.Length - 1; i++)
                {
                    // Horizontal drop: at least 10 units across and under 10 up or down. A type 2
                    // block shifts the chain exactly as in the vertical case.
                    if (i != m_Triggers.Length - 2)
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_Triggers[i + 1].GetComponent<RectTransform>().anchoredPosition;
                    else
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_regionPos;
                }
                //如果当前方块为Y分区最后一个值（除了当前竖条）则将当前位置与初始值交换
                //先操作碰撞矩阵，再改变item类属性
                for (int i = 0; i < m_Triggers.Length - 1; i++)
                {
                    if (i != m_Triggers.Length - 2)
                    {
                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;

                        //item数组操作
                        m_AllItems[i].m_PosX = m_AllItems[i + 1].m_PosX;
                        m_AllItems[i].m_PosY = m_AllItems[i + 1].m_PosY;
                    }
                    else
                    {
                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;
                        //item数组操作
                        m_AllItems[i].m_PosX = m_ItemBeginX;
                        m_AllItems[i].m_PosY = m_ItemBeginY;
                    }
                }

            }
            //如果当前方块为横向方块
            else if (Item.m_Type == 1)
            {
                //先操作UI界面
                for (int i = m_Triggers.Length - 1; i > 0; i--)
                {
                    // The type 1 UI shift matches the vertical case.
                    if (i != 1)
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_Triggers[i - 1].GetComponent<RectTransform>().anchoredPosition;
                    else
                        m_Triggers[i].GetComponent<RectTransform>().anchoredPosition = m_regionPos;
                }

                //先操作碰撞矩阵，再改变item类属性
                for (int i = m_Triggers.Length - 1; i > 0; i--)
                {
                    // The grid follows the picture, as in the vertical case: from the last item
                    // down to 2 each takes the cell of the item before it, and item 1 the start cell.
                    if (i != 1)
                    {
                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;

                        //方块往后移一位，复制一位数据给后方块
                        m_AllItems[i].m_PosX = m_AllItems[i - 1].m_PosX;
                        m_AllItems[i].m_PosY = m_AllItems[i - 1].m_PosY;

                    }
                    else
                    {
                        //先操作碰撞检测表
                        m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 0;
                        //只使第一个方块赋初值
                        m_AllItems[i].m_PosX = m_ItemBeginX;
                        m_AllItems[i].m_PosY = m_ItemBeginY;
                    }
                }

            }

            //x方向的移动大小
            int offsetX;
            // Same one-cell snap as in the vertical case; rightward movement, a positive moveX,
            // raises m_PosX.
            if (moveX > 0)
                offsetX = Mathf.CeilToInt(moveX / m_GridSize);
            else
                offsetX = Mathf.FloorToInt(moveX / m_GridSize);
            if (offsetX >= 1)
                offsetX = 1;
            m_regionPos.x += offsetX * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            //碰撞矩阵中原始矩阵位置清空
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                // Clears and then re-marks the block's cells along its X length.
                m_CheckBoard[Item.m_PosX + i, Item.m_PosY] = 0;
            }
            //方块归位数学坐标
            Item.m_PosX += offsetX;
            //碰撞矩阵中新矩阵位置标记
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                m_CheckBoard[Item.m_PosX + i, Item.m_PosY] = 1;
            }
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 1;
            }
        }
        //检测到拖拽无实质性动作回到原位置
        else
        {
            // Under 10 units both ways counts as no move, and so does a drop of 10 or more in both
            // directions: the block returns to its start and the board is unchanged.
            m_trans.anchoredPosition = m_regionPos;
        }


        //////判断支架是否在所需位置，每拖拽一次检测一次
        //检测7个需要清空的位置，只有完全被清空才可解锁
        for (int i = 0; i < 7; i++)
        {
            // The lock is solved only when all seven listed cells are empty, and this check runs
            // after every drop.
            if (m_CheckBoard[m_CheckBoardX[i], m_CheckBoardY[i]] != 0)
                return;
        }
		// Trigger 8's item must also sit at cell (2, 1).
		if (m_Triggers [8].GetComponent<LockLinkageItem> ().m_PosX==2&& m_Triggers [8].GetComponent<LockLinkageItem> ().m_PosY==1) {
			LockOpen ();
		}
       
    }
}
