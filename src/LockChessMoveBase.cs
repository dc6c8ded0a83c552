/*
 * Runs a sliding-tile lock on a grid stored row by row in m_MyKey, with m_ColCount cells per row.
 * In that grid 0 is an empty cell, -1 a cell that ignores clicks, and any other value v a tile
 * moved through m_MoveTrans[v - 1]. Clicking a tile looks for an empty cell among its neighbours,
 * diagonals included, moves the value there and tweens the tile to the matching spot. Each move
 * refreshes nine indicator images, one per fixed cell, and calls LockOpen once every cell equals
 * m_Key.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockChessMoveBase : LockBase
{
    /// <summary>
    /// Tile transforms, indexed by tile value minus one.
    /// </summary>
    public RectTransform[] m_MoveTrans;
    public int m_ColCount;
    /// <summary>
    /// Anchored position of cell 0 and the spacing between columns (x) and rows (y); row r sits at
    /// -r * m_Distance.y, so rows go downward.
    /// </summary>
    public Vector2 m_RegionPos;
    public Vector2 m_Distance;

    /// <summary>
    /// Target layout and current layout. The final check reads m_Key at every index of m_MyKey, so
    /// m_Key must be at least as long.
    /// </summary>
    public int[] m_Key;
    public int[] m_MyKey;

    /// <summary>
    /// Indicators for cells 1, 2, 3, 5, 6, 7, 9, 10 and 11, in that order.
    /// </summary>
    public Image[] m_lightImage;



    protected override void CloseInit()
    {
        base.CloseInit();
        // Calls Visiable on indicator 3, the one for cell 5, at setup.
        m_lightImage[3].Visiable();
    }

    public override void Btn_TriggerClick(int index)
    {
        // Empty and blocked cells ignore clicks.
        if (m_MyKey[index] == 0|| m_MyKey[index] == -1)
        {
            return;
        }
        // Row and column of the clicked cell. Example: with 4 columns, index 6 is row 1, column 2.
        int indexline = index / m_ColCount;
        int indexcol = index % m_ColCount;
        int endIndex = -1;
        // A tile in the first column checks its right neighbour, then the cells below and
        // below-right, then above and above-right. Cells to its left would wrap into the previous
        // row, so they are skipped.
        if (indexcol == 0)
        {
            if (m_MyKey[index + 1] == 0)
            {
                endIndex = index + 1;
            }
            else
            {
                // The bounds tests skip rows outside the grid. The up search runs after the down
                // search, so an empty cell found above replaces one found below.
                int indexdown = index + m_ColCount;
                int indexup = index - m_ColCount;
                if (indexdown < m_MyKey.Length)
                {
                    if (m_MyKey[indexdown] == 0)
                    {
                        endIndex = indexdown;
                    }
                    else if (m_MyKey[indexdown + 1] == 0)
                    {
                        endIndex = indexdown + 1;
                    }
                }
                if (indexup >= 0)
                {
                    if (m_MyKey[indexup] == 0)
                    {
                        endIndex = indexup;
                    }
                    else if (m_MyKey[indexup + 1] == 0)
                    {
                        endIndex = indexup + 1;
                    }
                }
            }
        }
        else if (indexcol == m_ColCount - 1)
        {
            // The last column mirrors the first: left neighbour, then below and below-left, then
            // above and above-left.
            if (m_MyKey[index - 1] == 0)
            {
                endIndex = index - 1;
            }
            else
            {
                int indexdown = index + m_ColCount;
                int indexup = index - m_ColCount;
                if (indexdown < m_MyKey.Length)
                {
                    if (m_MyKey[indexdown] == 0)
                    {
                        endIndex = indexdown;
                    }
                    else if (m_MyKey[indexdown - 1] == 0)
                    {
                        endIndex = indexdown - 1;
                    }
                }
                if (indexup >= 0)
                {
                    if (m_MyKey[indexup] == 0)
                    {
                        endIndex = indexup;
                    }
                    else if (m_MyKey[indexup - 1] == 0)
                    {
                        endIndex = indexup - 1;
                    }
                }
            }
        }
        else
        {
            // Inner columns try right, then left, then the three cells below, then the three
            // above, and again a find above replaces one below. Example: with 4 columns, clicking
            // index 5 with cells 6 and 4 filled checks 9, 8, 10, then 1, 0, 2.
            if (m_MyKey[index + 1] == 0)
            {
                endIndex = index + 1;
            }
            else if (m_MyKey[index - 1] == 0)
            {
                endIndex = index - 1;
            }
            else
            {
                int indexdown = index + m_ColCount;
                int indexup = index - m_ColCount;
                if (indexdown < m_MyKey.Length)
                {
                    if (m_MyKey[indexdown] == 0)
                    {
                        endIndex = indexdown;
                    }
                    else if (m_MyKey[indexdown - 1] == 0)
                    {
                        endIndex = indexdown - 1;
                    }
                    else if (m_MyKey[indexdown + 1] == 0)
                    {
                        endIndex = indexdown + 1;
                    }
                }
                if (indexup >= 0)
                {
                    if (m_MyKey[indexup] == 0)
                    {
                        endIndex = indexup;
                    }
                    else if (m_MyKey[indexup - 1] == 0)
                    {
                        endIndex = indexup - 1;
                    }
                    else if (m_MyKey[indexup + 1] == 0)
                    {
                        endIndex = indexup + 1;
                    }
                }

            }

        }

        // With no empty neighbour nothing moves.
        if (endIndex == -1)
        {
            return;
        }
        // Target position from the empty cell's row and column. Example: endIndex 7 with 4 columns
        // is row 1, column 3, so the tile tweens to (3 * m_Distance.x, -m_Distance.y) +
        // m_RegionPos over 0.1 seconds.
        indexline = endIndex / m_ColCount;
        indexcol = endIndex % m_ColCount;
        m_MoveTrans[m_MyKey[index] - 1].DOAnchorPos(new Vector2(indexcol * m_Distance.x, -indexline * m_Distance.y) + m_RegionPos, 0.1f);
        // The values change at once, before the tween ends, so a quick next click already sees the
        // new layout.
        m_MyKey[endIndex] = m_MyKey[index];
        m_MyKey[index] = 0;

        // Each indicator reflects whether its cell holds the target value after this move.
        if (m_MyKey[1] == m_Key[1])
        {
            m_lightImage[0].Visiable();
        }
        else
        {
            m_lightImage[0].InVisiable();
        }

        if (m_MyKey[2] == m_Key[2])
        {
            m_lightImage[1].Visiable();
        }
        else
        {
            m_lightImage[1].InVisiable();
        }

        if (m_MyKey[3] == m_Key[3])
        {
            m_lightImage[2].Visiable();
        }
        else
        {
            m_lightImage[2].InVisiable();
        }

        if (m_MyKey[5] == m_Key[5])
        {
            m_lightImage[3].Visiable();
        }
        else
        {
            m_lightImage[3].InVisiable();
        }

        if (m_MyKey[6] == m_Key[6])
        {
            m_lightImage[4].Visiable();
        }
        else
        {
            m_lightImage[4].InVisiable();
        }

        if (m_MyKey[7] == m_Key[7])
        {
            m_lightImage[5].Visiable();
        }
        else
        {
            m_lightImage[5].InVisiable();
        }

        if (m_MyKey[9] == m_Key[9])
        {
            m_lightImage[6].Visiable();
        }
        else
        {
            m_lightImage[6].InVisiable();
        }

        if (m_MyKey[10] == m_Key[10])
        {
            m_lightImage[7].Visiable();
        }
        else
        {
            m_lightImage[7].InVisiable();
        }

        if (m_MyKey[11] == m_Key[11])
        {
            m_lightImage[8].Visiable();
        }
        else
        {
            m_lightImage[8].InVisiable();
        }

        // Every cell, empty and blocked ones included, must match m_Key before the lock opens.
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }
}
