/*
 * Lets a puzzle piece be dragged one grid step across a board of 4 columns and 5 rows held in
 * m_BagPop.m_Checkerboard, where true marks a free cell. OnBeginDrag reads the piece's shape from
 * m_Type and its top-left cell from m_NowPosX/m_NowPosY. It checks which neighbouring cells are
 * free and opens a drag box that reaches one m_interval in each open direction. OnDrag keeps the
 * piece inside that box and, once it has moved 5 units, on a single axis. OnEndDrag picks one
 * direction, frees the cells the piece leaves, takes the cells it enters and snaps it one step
 * over. ResetInfo puts it back at its start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class HeroChess : DragBase, IEndDragHandler
{
    /// <summary>
    /// Board owner; every drag reads and writes m_Checkerboard[x, y] through it, with true meaning
    /// the cell is free.
    /// </summary>
    new public LockHuaRongDaoGame m_BagPop;

    /// <summary>
    /// Starting anchored position that ResetInfo restores, paired with the starting top-left cell
    /// below.
    /// </summary>
    public Vector2 m_RegionPos;

    public int m_RegionX, m_RegionY;

    /// <summary>
    /// Piece shape: 0 is one cell wide and two tall, 1 is two by two, 2 is two wide and one tall, 3
    /// is a single cell. Any other value opens no direction, so the piece cannot move.
    /// </summary>
    public int m_Type;

    /// <summary>
    /// Distance in anchored units between neighbouring cells; one move shifts the piece by exactly
    /// this much.
    /// </summary>
    public int m_interval = 48;

    /// <summary>
    /// Current top-left cell of the piece: x is the column (0 to 3) and y the row (0 to 4), with
    /// rows numbered downward.
    /// </summary>
    public int m_NowPosX, m_NowPosY;

    /// <summary>
    /// Directions found open when the current drag began; OnEndDrag moves the piece only in one of
    /// these.
    /// </summary>
    bool m_CanMoveLeft, m_CanMoveRight, m_CanMoveUp, m_CanMoveDown;

    /// <summary>
    /// Anchored position at drag start. OnDrag and OnEndDrag measure the drag as an offset from it,
    /// and a move lands exactly one m_interval away from it.
    /// </summary>
    Vector2 m_Pos;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // Clears the flags left by the previous drag, so only this drag's checks count.
        m_CanMoveLeft = false;
        m_CanMoveRight = false;
        m_CanMoveUp = false;
        m_CanMoveDown = false;
        // The drag box starts as the point where the piece sits, and each open direction widens
        // one side by m_interval. Grid up (y - 1) means a larger anchored y, so up raises m_Max.y
        // and down lowers m_Min.y.
        m_NowPos = m_Pos = m_Min = m_Max = m_trans.anchoredPosition;       
        switch (m_Type)
        {
            // Type 0 covers (x, y) and (x, y + 1). A sideways move needs both cells of the
            // neighbouring column free; a vertical move needs only the cell above (y - 1) or below
            // (y + 2).
            case 0:
                {
                    int tmpNextPosY = m_NowPosY + 1;
                    if (m_NowPosX > 0)
                    {
                        int tmpNextPosX = m_NowPosX - 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY] && m_BagPop.m_Checkerboard[tmpNextPosX, tmpNextPosY])
                        {
                            m_Min.x -= m_interval;
                            m_CanMoveLeft = true;
                        }
                    }

                    // x < 3 keeps x + 1 inside the four columns.
                    if (m_NowPosX < 3)
                    {
                        int tmpNextPosX = m_NowPosX + 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY] && m_BagPop.m_Checkerboard[tmpNextPosX, tmpNextPosY])
                        {
                            m_Max.x += m_interval;
                            m_CanMoveRight = true;
                        }
                    }

                    if (m_NowPosY > 0)
                    {
                        int tmpNextPosY2 = m_NowPosY - 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2])
                        {
                            m_Max.y += m_interval;
                            m_CanMoveUp = true;
                        }
                    }

                    // A two-tall piece can have its top row at 3 at most, so y + 2 stays within
                    // row 4. Example: at y = 2 it checks row 4.
                    if (m_NowPosY < 3)
                    {
                        int tmpNextPosY2 = m_NowPosY + 1 + 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2])
                        {
                            m_Min.y -= m_interval;
                            m_CanMoveDown = true;
                        }
                    }
                    break;
                }
            // Type 1 covers the block from (x, y) to (x + 1, y + 1). Each direction needs both
            // cells along the facing edge free. Example: moving right at x = 1 checks column 3 in
            // rows y and y + 1.
            case 1:
                {
                    int tmpNextPosY = m_NowPosY + 1;
                    // Second column of the piece, used by the up and down checks.
                    int tmpNextPosX1 = m_NowPosX + 1;
                    if (m_NowPosX > 0)
                    {
                        int tmpNextPosX = m_NowPosX - 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY] && m_BagPop.m_Checkerboard[tmpNextPosX, tmpNextPosY])
                        {
                            m_Min.x -= m_interval;
                            m_CanMoveLeft = true;
                        }
                    }

                    if (m_NowPosX < 2)
                    {
                        int tmpNextPosX = m_NowPosX + 1 + 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY] && m_BagPop.m_Checkerboard[tmpNextPosX, tmpNextPosY])
                        {
                            m_Max.x += m_interval;
                            m_CanMoveRight = true;
                        }
                    }

                    if (m_NowPosY > 0)
                    {
                        int tmpNextPosY2 = m_NowPosY - 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2] && m_BagPop.m_Checkerboard[tmpNextPosX1, tmpNextPosY2])
                        {
                            m_Max.y += m_interval;
                            m_CanMoveUp = true;

                        }
                    }

                    if (m_NowPosY < 3)
                    {
                        int tmpNextPosY2 = m_NowPosY + 1 + 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2] && m_BagPop.m_Checkerboard[tmpNextPosX1, tmpNextPosY2])
                        {
                            m_Min.y -= m_interval;
                            m_CanMoveDown = true;
                        }
                    }
                    break;
                }
            // Type 2 covers (x, y) and (x + 1, y). A sideways move needs one cell, at x - 1 or x +
            // 2. A vertical move needs both cells of the row above or below, and y < 4 is allowed
            // because the piece is one row tall.
            case 2:
                {
                    int tmpNextPosX1 = m_NowPosX + 1;
                    if (m_NowPosX > 0)
                    {
                        int tmpNextPosX = m_NowPosX - 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY])
                        {
                            m_Min.x -= m_interval;
                            m_CanMoveLeft = true;
                        }
                    }

                    if (m_NowPosX < 2)
                    {
                        int tmpNextPosX = m_NowPosX + 1 + 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY])
                        {
                            m_Max.x += m_interval;
                            m_CanMoveRight = true;
                        }
                    }

                    if (m_NowPosY > 0)
                    {
                        int tmpNextPosY2 = m_NowPosY - 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2] && m_BagPop.m_Checkerboard[tmpNextPosX1, tmpNextPosY2])
                        {
                            m_Max.y += m_interval;
                            m_CanMoveUp = true;

                        }
                    }

                    if (m_NowPosY < 4)
                    {
                        int tmpNextPosY2 = m_NowPosY + 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2] && m_BagPop.m_Checkerboard[tmpNextPosX1, tmpNextPosY2])
                        {
                            m_Min.y -= m_interval;
                            m_CanMoveDown = true;
                        }
                    }
                    break;
                }
            // Type 3 is a single cell, so each direction checks only the neighbouring cell inside
            // columns 0 to 3 and rows 0 to 4.
            case 3:
                {                   
                    if (m_NowPosX > 0)
                    {
                        int tmpNextPosX = m_NowPosX - 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY])
                        {
                            m_Min.x -= m_interval;
                            m_CanMoveLeft = true;
                        }
                    }

                    if (m_NowPosX < 3)
                    {
                        int tmpNextPosX = m_NowPosX + 1;
                        if (m_BagPop.m_Checkerboard[tmpNextPosX, m_NowPosY])
                        {
                            m_Max.x += m_interval;
                            m_CanMoveRight = true;
                        }
                    }

                    if (m_NowPosY > 0)
                    {
                        int tmpNextPosY2 = m_NowPosY - 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2])
                        {
                            m_Max.y += m_interval;
                            m_CanMoveUp = true;

                        }
                    }

                    if (m_NowPosY < 4)
                    {
                        int tmpNextPosY2 = m_NowPosY + 1;
                        if (m_BagPop.m_Checkerboard[m_NowPosX, tmpNextPosY2])
                        {
                            m_Min.y -= m_interval;
                            m_CanMoveDown = true;
                        }
                    }
                    break;
                }
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        // Adds the raw pointer motion to m_NowPos and clamps it to the box from OnBeginDrag, so
        // the piece never shows past an open neighbour or into a blocked one.
        m_NowPos += eventData.delta;
        m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
        m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);
        // The axis lock uses where the piece was shown before this event. Within 5 units of the
        // start on both axes, the piece follows the clamped pointer freely. Beyond that it stays
        // at the start on the smaller axis. Example: a shown offset of (20, 3) gives x > y, so
        // only x follows the pointer and y stays at m_Pos.y.
        Vector2 possub = m_trans.anchoredPosition - m_Pos;
        float x = Mathf.Abs(possub.x);
        float y = Mathf.Abs(possub.y);
        if (x <5 && y < 5)
        {
            m_trans.anchoredPosition = m_NowPos;
        }
        else if (x > y)
        {
            m_trans.anchoredPosition = new Vector2(m_NowPos.x, m_Pos.y);
        }
        else
        {
            m_trans.anchoredPosition = new Vector2(m_Pos.x, m_NowPos.y);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        Vector2 possub = m_trans.anchoredPosition - m_Pos;
        float x = Mathf.Abs(possub.x);
        float y = Mathf.Abs(possub.y);
        // A drag under 5 units on both axes snaps back and leaves the board unchanged.
        if (x <5 && y < 5)
        {
            m_trans.anchoredPosition = m_Pos;
            return;
        }

        // Picks one direction. The axis with the larger offset decides, and its sign picks the
        // side; if that side was not open at drag start, the other axis is tried. Example: an
        // offset of (-30, 10) tries left first, then up because y is positive.
        bool left = false;
        bool right = false;
        bool up = false;
        bool down = false;
        if (x > y)
        {
            if (possub.x < 0)
            {
                left = m_CanMoveLeft;
            }
            else
            {
                right = m_CanMoveRight;
            }

            if (!left && !right)
            {
                if (possub.y < 0)
                {
                    down = m_CanMoveDown;
                }
                else
                {
                    up = m_CanMoveUp;
                }
            }
        }
        else
        {
            if (possub.y < 0)
            {
                down = m_CanMoveDown;
            }
            else
            {
                up = m_CanMoveUp;
            }

            if (!down && !up)
            {
                if (possub.x < 0)
                {
                    left = m_CanMoveLeft;
                }
                else
                {
                    right = m_CanMoveRight;
                }
            }
        }

        // Each move first marks the cells the piece leaves as free, then shifts m_NowPosX or
        // m_NowPosY, then marks the newly covered cells as taken, and places the piece one
        // m_interval from m_Pos. Cells the piece still covers are not written. If no direction was
        // chosen, nothing here runs and the piece keeps the position the drag left it at.
        switch (m_Type)
        {
            case 0:
                {
                    if (left)
                    {
                        // A left move frees both cells of the current column and, after x--, takes
                        // the same two rows in the new column. Example: at (2, 1) it frees (2, 1)
                        // and (2, 2), then takes (1, 1) and (1, 2).
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosX--;                        
                        m_BagPop.m_Checkerboard[m_NowPosX , m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x - m_interval, m_Pos.y);
                    }
                    else if (right)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosX++;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x + m_interval, m_Pos.y);
                    }
                    else if (up)
                    {
                        // Going up frees only the bottom cell (y + 1); after y-- only the new top
                        // cell is taken, because the old top cell stays covered.
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = true;
                        m_NowPosY--;                       
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y + m_interval);
                    }
                    else if (down)
                    {
                        // Going down is the reverse: free the top cell, y++, then take the new
                        // bottom cell at y + 1.
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosY++;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y - m_interval);
                    }
                    break;
                }
            case 1:
                {
                    if (left)
                    {
                        // For the 2x2 piece, a left move frees the right column (x + 1) and takes
                        // the new left column. A right move frees the left column and, after x++,
                        // takes x + 1.
                        m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY + 1] = true;
                        m_NowPosX--;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x - m_interval, m_Pos.y);
                    }
                    else if (right)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosX++;
                        m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x + m_interval, m_Pos.y);
                    }
                    else if (up)
                    {
                        // An up move frees the bottom row (y + 1) and, after y--, takes the new
                        // top row. A down move frees the top row and takes the new y + 1.
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY + 1] = true;
                        m_NowPosY--;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y + m_interval);
                    }
                    else if (down)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = true;
                        m_NowPosY++;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY + 1] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY + 1] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y - m_interval);
                    }
                    // Runs after every type 1 drag that gets past the snap-back check, whether a
                    // move was made or not.
                    m_BagPop.ChargeCaoCaoEscape();
                    break;
                }
            case 2:
                {
                    // Type 2 is one row tall. A sideways move frees one end cell and takes one
                    // cell at the other end; an up or down move frees the whole row and takes the
                    // whole new row.
                    if (left)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = true;
                        m_NowPosX--;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x - m_interval, m_Pos.y);
                    }
                    else if (right)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosX++;
                        m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x + m_interval, m_Pos.y);
                    }
                    else if (up)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = true;
                        m_NowPosY--;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y + m_interval);
                    }
                    else if (down)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] =  m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = true;
                        m_NowPosY++;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = m_BagPop.m_Checkerboard[m_NowPosX + 1, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y - m_interval);
                    }
                    break;
                }
            case 3:
                {
                    if (left)
                    {
                        // A single cell frees its own square, steps once, and takes the new
                        // square.
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosX--;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x - m_interval, m_Pos.y);
                    }
                    else if (right)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosX++;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x + m_interval, m_Pos.y);
                    }
                    else if (up)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosY--;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y + m_interval);
                    }
                    else if (down)
                    {
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = true;
                        m_NowPosY++;
                        m_BagPop.m_Checkerboard[m_NowPosX, m_NowPosY] = false;
                        m_trans.anchoredPosition = new Vector2(m_Pos.x, m_Pos.y - m_interval);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Puts the piece back at its starting cell and anchored position and sets m_Pos to match;
    /// m_Checkerboard is not touched here.
    /// </summary>
    public void ResetInfo()
    {
        m_NowPosX = m_RegionX;
        m_NowPosY = m_RegionY;
        m_trans.anchoredPosition =  m_Pos = m_RegionPos;
    }
}
