/*
 * Laser grid: pieces (Game6Item) slide over a grid of m_SizeX by m_SizeY cells of m_GridSize, rows
 * growing downward, along the ways their m_MoveType allows (0 across, 1 up and down, 2 both) and
 * over free cells only; a drop snaps the piece to whole cells. After each drop the laser runs from
 * the start cell in the start direction, cell by cell: a mirror (m_Type 1) turns a beam going
 * Left to Down and any other to Left (GetDirection() after IsGetType), any other piece stops it,
 * and leaving the grid ends it. The lock opens when the laser reaches the target cell.
 */
using UnityEngine;

public class M8Game6 : LockBase
{
    public int m_SizeX;
    public int m_SizeY;
    public float m_GridSize;
    public int m_StartX;
    public int m_StartY;
    public LaserType m_StartDir;
    public int m_TargetX;
    public int m_TargetY;
    //每个格子上的物体，空格为null
    private Game6Item[,] m_CheckBoard;
    private Vector2 m_regionPos;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;

    protected override void CloseInit()
    {
        base.CloseInit();
        m_CheckBoard = new Game6Item[m_SizeX, m_SizeY];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            Game6Item item = m_Triggers[i].GetComponent<Game6Item>();
            item.Init(this);
            Mark(item, item);
        }
    }

    /// <summary>
    /// A piece takes at least its own cell, as in LockKlotskiBase.
    /// </summary>
    void Mark(Game6Item Item, Game6Item value)
    {
        for (int x = 0; x < Mathf.Max(Item.m_SizeX, 1); x++)
        {
            for (int y = 0; y < Mathf.Max(Item.m_SizeY, 1); y++)
            {
                m_CheckBoard[Item.m_PosX + x, Item.m_PosY + y] = value;
            }
        }
    }

    /// <summary>
    /// How many whole cells the piece could move by (dx, dy) steps before a taken cell or the edge.
    /// </summary>
    int FreeSteps(Game6Item Item, int dx, int dy)
    {
        int steps = 0;
        while (true)
        {
            int left = Item.m_PosX + dx * (steps + 1);
            int top = Item.m_PosY + dy * (steps + 1);
            for (int x = left; x < left + Mathf.Max(Item.m_SizeX, 1); x++)
            {
                for (int y = top; y < top + Mathf.Max(Item.m_SizeY, 1); y++)
                {
                    if (x < 0 || y < 0 || x >= m_SizeX || y >= m_SizeY || (m_CheckBoard[x, y] != null && m_CheckBoard[x, y] != Item))
                    {
                        return steps;
                    }
                }
            }
            steps++;
        }
    }

    public void DragBegin(Game6Item Item)
    {
        m_regionPos = Item.rect.anchoredPosition;
        minX = maxX = m_regionPos.x;
        minY = maxY = m_regionPos.y;
        if (Item.m_MoveType != 1)
        {
            minX -= FreeSteps(Item, -1, 0) * m_GridSize;
            maxX += FreeSteps(Item, 1, 0) * m_GridSize;
        }
        if (Item.m_MoveType != 0)
        {
            maxY += FreeSteps(Item, 0, -1) * m_GridSize;
            minY -= FreeSteps(Item, 0, 1) * m_GridSize;
        }
    }

    public void DragMove(Game6Item Item, Vector2 Delta)
    {
        Item.rect.anchoredPosition = new Vector2(
            Mathf.Clamp(Item.rect.anchoredPosition.x + Delta.x, minX, maxX),
            Mathf.Clamp(Item.rect.anchoredPosition.y + Delta.y, minY, maxY));
    }

    /// <summary>
    /// A piece that moves both ways goes along the way it was dragged further, so it only crosses
    /// free cells.
    /// </summary>
    public void DragEnd(Game6Item Item)
    {
        Vector2 moved = Item.rect.anchoredPosition - m_regionPos;
        int cellsX = Mathf.RoundToInt(moved.x / m_GridSize);
        int cellsY = -Mathf.RoundToInt(moved.y / m_GridSize);
        if (Mathf.Abs(moved.x) >= Mathf.Abs(moved.y))
        {
            cellsY = 0;
        }
        else
        {
            cellsX = 0;
        }
        Mark(Item, null);
        Item.m_PosX += cellsX;
        Item.m_PosY += cellsY;
        Mark(Item, Item);
        Item.rect.anchoredPosition = m_regionPos + new Vector2(cellsX * m_GridSize, -cellsY * m_GridSize);
        TraceLaser();
    }

    void TraceLaser()
    {
        int x = m_StartX;
        int y = m_StartY;
        LaserType dir = m_StartDir;
        while (x >= 0 && y >= 0 && x < m_SizeX && y < m_SizeY)
        {
            if (x == m_TargetX && y == m_TargetY)
            {
                LockOpen();
                return;
            }
            if (m_CheckBoard[x, y] != null)
            {
                if (m_CheckBoard[x, y].m_Type != 1)
                {
                    return;
                }
                m_CheckBoard[x, y].IsGetType = dir == LaserType.Left;
                dir = m_CheckBoard[x, y].GetDirection();
            }
            switch (dir)
            {
                case LaserType.Up:
                    y--;
                    break;
                case LaserType.Down:
                    y++;
                    break;
                case LaserType.Left:
                    x--;
                    break;
                case LaserType.Right:
                    x++;
                    break;
            }
        }
    }
}
