/*
 * Runs a sliding-block puzzle on a grid of m_SizeX by m_SizeY cells, where each block is a
 * LockKlotskiDragItem among m_Triggers. m_CheckBoard marks every occupied cell with 1. DragBegin
 * reads the board to find how far the dragged block can slide before it meets another block or the
 * edge, DragMove keeps the block inside that span, and DragEnd snaps it to whole cells, moves its
 * marks on the board and opens the lock once every block sits at its m_TargetPos. The three drag
 * calls share m_trans, m_regionPos and the bounds, so they must run in that order for one block at
 * a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockKlotskiBase : LockBase
{
    public int m_SizeX;
    public int m_SizeY;
    public float m_GridSize;
    private LockKlotskiDragItem[] m_AllItems;
    //用于判断拖动范围，0表示可被拖动，1表示不能
    private int[,] m_CheckBoard;
    private RectTransform m_trans;
    /// <summary>
    /// Holds the block's position at drag start. DragEnd snaps relative to it and then stores the
    /// snapped position back into it.
    /// </summary>
    private Vector2 m_regionPos;
    /// <summary>
    /// Bounds in anchored units, set by DragBegin. Only the axes that the block's move type allows
    /// are refreshed, so the other axis keeps values from an earlier drag.
    /// </summary>
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
	
    /// <summary>
    /// Each time the base class runs CloseInit, the board is rebuilt from the blocks' current
    /// m_PosX and m_PosY.
    /// </summary>
    protected override void CloseInit()
    {
        base.CloseInit();
        Init();
    }

    /// <summary>
    /// Creates an empty board and marks the m_SizeX by m_SizeY cells of each block, starting at its
    /// m_PosX, m_PosY. For example, a 2 by 1 block at (1,2) marks (1,2) and (2,2). Every block must
    /// fit inside the board, or the array index throws.
    /// </summary>
    public void Init(params string[] itemName)
    {
        m_CheckBoard = new int[m_SizeX, m_SizeY];
        m_AllItems= new LockKlotskiDragItem[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_AllItems[i] = m_Triggers[i].GetComponent<LockKlotskiDragItem>();
            m_AllItems[i].Init(this);
            // Marks the block's first row: its corner cell, then the rest of that row.
            m_CheckBoard[m_AllItems[i].m_PosX, m_AllItems[i].m_PosY] = 1;
            for(int j = 1; j < m_AllItems[i].m_SizeX; j++)
            {
                m_CheckBoard[m_AllItems[i].m_PosX + j, m_AllItems[i].m_PosY] = 1;
            }
            // Marks the remaining rows. j starts at 1 because row 0 is already done.
            for (int j = 1; j < m_AllItems[i].m_SizeY; j++)
            {
                for (int k = 0; k < m_AllItems[i].m_SizeX; k++)
                    m_CheckBoard[m_AllItems[i].m_PosX + k, m_AllItems[i].m_PosY + j] = 1;
            }
        }
    }

    /// <summary>
    /// Works out the free span for the block. The block may slide only through cells that are empty
    /// on every row (or column) it covers. Its own cells stay marked, so each scan starts just
    /// outside the block.
    /// </summary>
    public void DragBegin(LockKlotskiDragItem Item)
    {
        m_trans = Item.GetComponent<RectTransform>();
        m_regionPos = m_trans.anchoredPosition;
        if (Item.m_MoveType == 0)
        {
            int left;
            int right;
            left = right = Item.m_PosX;
            // Walks left one column at a time until a column is blocked on any of the block's
            // rows, so left ends on the last free column. Example: PosX 3, columns 2 and 1 free,
            // column 0 taken gives left 1, and minX becomes two grid sizes left of the start.
            for(int i = Item.m_PosX-1; i >= 0; i--)
            {
                if (Enumerable.Range(Item.m_PosY, Item.m_SizeY).Any(y => m_CheckBoard[i, y] == 1)) break;
                left--;
            }
            // Does the same walk to the right, starting at the first column past the block. Each
            // free column adds one to right.
            for (int i = Item.m_PosX + Item.m_SizeX; i < m_CheckBoard.GetLength(0); i++)
            {
                if (Enumerable.Range(Item.m_PosY, Item.m_SizeY).Any(y => m_CheckBoard[i, y] == 1)) break;
                right++;
            }
            minX = m_trans.anchoredPosition.x - (Item.m_PosX - left) * m_GridSize;
            maxX = m_trans.anchoredPosition.x + (right - Item.m_PosX) * m_GridSize;
        }
        else if (Item.m_MoveType == 1)
        {
            int down;
            int top;
            down = top = Item.m_PosY;
            // The row index grows downward on screen, because DragEnd lowers m_PosY when the block
            // moves up. So the walk to lower rows (down) sets how far the block may rise (maxY),
            // and the walk to higher rows (top) sets how far it may drop (minY).
            for (int i = Item.m_PosY - 1; i >= 0; i--)
            {
                if (Enumerable.Range(Item.m_PosX, Item.m_SizeX).Any(x => m_CheckBoard[x, i] == 1)) break;
                down--;
            }
            for (int i = Item.m_PosY + Item.m_SizeY; i < m_CheckBoard.GetLength(1); i++)
            {
                if (Enumerable.Range(Item.m_PosX, Item.m_SizeX).Any(x => m_CheckBoard[x, i] == 1)) break;
                top++;
            }
            minY = m_trans.anchoredPosition.y - (top - Item.m_PosY) * m_GridSize;
            maxY = m_trans.anchoredPosition.y + (Item.m_PosY - down) * m_GridSize;
        }
        else if (Item.m_MoveType == 2)
        {
            // Computes both spans exactly as the horizontal and vertical cases do, each from the
            // block's starting cells.
            int left;
            int right;
            left = right = Item.m_PosX;
            for (int i = Item.m_PosX - 1; i >= 0; i--)
            {
                if (Enumerable.Range(Item.m_PosY, Item.m_SizeY).Any(y => m_CheckBoard[i, y] == 1)) break;
                left--;
            }
            for (int i = Item.m_PosX + Item.m_SizeX; i < m_CheckBoard.GetLength(0); i++)
            {
                if (Enumerable.Range(Item.m_PosY, Item.m_SizeY).Any(y => m_CheckBoard[i, y] == 1)) break;
                right++;
            }
            minX = m_trans.anchoredPosition.x - (Item.m_PosX - left) * m_GridSize;
            maxX = m_trans.anchoredPosition.x + (right - Item.m_PosX) * m_GridSize;

            int down;
            int top;
            down = top = Item.m_PosY;
            for (int i = Item.m_PosY - 1; i >= 0; i--)
            {
                if (Enumerable.Range(Item.m_PosX, Item.m_SizeX).Any(x => m_CheckBoard[x, i] == 1)) break;
                down--;
            }
            for (int i = Item.m_PosY + Item.m_SizeY; i < m_CheckBoard.GetLength(1); i++)
            {
                if (Enumerable.Range(Item.m_PosX, Item.m_SizeX).Any(x => m_CheckBoard[x, i] == 1)) break;
                top++;
            }
            minY = m_trans.anchoredPosition.y - (top - Item.m_PosY) * m_GridSize;
            maxY = m_trans.anchoredPosition.y + (Item.m_PosY - down) * m_GridSize;
        }
    }
    /// <summary>
    /// Adds the pointer delta on the allowed axes and clamps the result to the span from DragBegin,
    /// so the block can't pass into a marked cell. An unknown move type leaves the block where it
    /// is.
    /// </summary>
    public void DragMove(LockKlotskiDragItem Item, Vector2 Delta)
    {
        if(Item.m_MoveType == 0)
        {
            m_trans.anchoredPosition = new Vector2(
                Mathf.Clamp(m_trans.anchoredPosition.x + Delta.x, minX, maxX), 
                m_trans.anchoredPosition.y);
        }
        else if(Item.m_MoveType == 1)
        {
            m_trans.anchoredPosition = new Vector2(
                m_trans.anchoredPosition.x, 
                Mathf.Clamp(m_trans.anchoredPosition.y + Delta.y, minY, maxY));
        }
        else if(Item.m_MoveType == 2)
        {
            m_trans.anchoredPosition = new Vector2(
                 Mathf.Clamp(m_trans.anchoredPosition.x + Delta.x, minX, maxX),
                 Mathf.Clamp(m_trans.anchoredPosition.y + Delta.y, minY, maxY));
        }
    }
    /// <summary>
    /// Snaps the released block to whole cells and brings the board and m_PosX/m_PosY up to date to
    /// match.
    /// </summary>
    public void DragEnd(LockKlotskiDragItem Item)
    {
        if (Item.m_MoveType == 0)
        {
            float move = m_trans.anchoredPosition.x - m_regionPos.x;
            // A move under 10 units counts as no move. The block returns to its start and the
            // finish check is skipped.
            if (Mathf.Abs(move) < 10)
            {
                m_trans.anchoredPosition = m_regionPos;
                return;
            }
            int cells = 0;
            // A move of 10 units or more rounds away from zero to a whole cell. With m_GridSize
            // 100, a move of 30 becomes 1 cell, 130 becomes 2 and -30 becomes -1. Because the move
            // was already clamped to the free span, the rounded count never goes past it.
            if (move > 0)
            {
                cells = Mathf.CeilToInt(move / m_GridSize);
            }
            else
            {
                cells = Mathf.FloorToInt(move / m_GridSize);
            }
            m_regionPos.x += cells * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            // Clears the block's old cells before marking the new ones, so cells shared by the old
            // and new place end up marked.
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                for (int k = 0; k < Item.m_SizeY; k++)
                    m_CheckBoard[Item.m_PosX + i, Item.m_PosY + k] = 0;
            }
            Item.m_PosX += cells;
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                for (int k = 0; k < Item.m_SizeY; k++)
                    m_CheckBoard[Item.m_PosX + i, Item.m_PosY + k] = 1;
            }
            
        }

        else if (Item.m_MoveType == 1)
        {
            float move = m_trans.anchoredPosition.y - m_regionPos.y;
            if (Mathf.Abs(move) < 10)
            {
                m_trans.anchoredPosition = m_regionPos;
                return;
            }
            int cells = 0;
            if (move > 0)
            {
                cells = Mathf.CeilToInt(move / m_GridSize);
            }
            else
            {
                cells = Mathf.FloorToInt(move / m_GridSize);
            }
            m_regionPos.y += cells * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                for (int k = 0; k < Item.m_SizeX; k++)
                    m_CheckBoard[Item.m_PosX + k, Item.m_PosY + i] = 0;
            }
            // Subtracts because a positive move (up on screen) means a lower row index.
            Item.m_PosY -= cells;
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                for (int k = 0; k < Item.m_SizeX; k++)
                    m_CheckBoard[Item.m_PosX + k, Item.m_PosY + i] = 1;
            }

        }
        else if(Item.m_MoveType == 2)
        {
            float moveX = m_trans.anchoredPosition.x - m_regionPos.x;
            float moveY = m_trans.anchoredPosition.y - m_regionPos.y;
            // Only a move mainly along one axis counts: at least 10 units on one axis and under 10
            // on the other. A move of 10 or more on both axes, or under 10 on both, puts the block
            // back.
            if(Mathf.Abs(moveX) < 10 && Mathf.Abs(moveY) >= 10)
            {
                int cellsY = 0;
                if (moveY > 0)
                {
                    cellsY = Mathf.CeilToInt(moveY / m_GridSize);
                }
                else
                {
                    cellsY = Mathf.FloorToInt(moveY / m_GridSize);
                }
                m_regionPos.y += cellsY * m_GridSize;
                m_trans.anchoredPosition = m_regionPos;
                for (int i = 0; i < Item.m_SizeY; i++)
                {
                    for (int k = 0; k < Item.m_SizeX; k++)
                        m_CheckBoard[Item.m_PosX + k, Item.m_PosY + i] = 0;
                }
                Item.m_PosY -= cellsY;
                for (int i = 0; i < Item.m_SizeY; i++)
                {
                    for (int k = 0; k < Item.m_SizeX; k++)
                        m_CheckBoard[Item.m_PosX + k, Item.m_PosY + i] = 1;
                }
            }
            else if(Mathf.Abs(moveX) >= 10 && Mathf.Abs(moveY) < 10)
            {
                int cellsX = 0;
                if (moveX > 0)
                {
                    cellsX = Mathf.CeilToInt(moveX / m_GridSize);
                }
                else
                {
                    cellsX = Mathf.FloorToInt(moveX / m_GridSize);
                }
                m_regionPos.x += cellsX * m_GridSize;
                m_trans.anchoredPosition = m_regionPos;
                for (int i = 0; i < Item.m_SizeX; i++)
                {
                    for (int k = 0; k < Item.m_SizeY; k++)
                        m_CheckBoard[Item.m_PosX + i, Item.m_PosY + k] = 0;
                }
                Item.m_PosX += cellsX;
                for (int i = 0; i < Item.m_SizeX; i++)
                {
                    for (int k = 0; k < Item.m_SizeY; k++)
                        m_CheckBoard[Item.m_PosX + i, Item.m_PosY + k] = 1;
                }
            }
            else
            {
                m_trans.anchoredPosition = m_regionPos;
            }
        }


        //判断是否位置都符合
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            // This check runs after every move that changes cells and also after the type 2
            // put-back. Every block's anchored position must equal its m_TargetPos under Unity's
            // Vector2 equality, which allows only tiny float differences.
            if (m_Triggers[i].rectTransform.anchoredPosition != m_Triggers[i].GetComponent<LockKlotskiDragItem>().m_TargetPos)
            {
                return;
            }
        }
        LockOpen();
    }
}
