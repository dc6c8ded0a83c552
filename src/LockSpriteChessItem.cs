/*
 * One cell of the sprite grid. It holds its activation flag, links to up to four neighbouring
 * cells, an Image per direction for comparison and a line Image per direction. Each direction
 * method shows that line when the neighbour is active and the direction's Image carries the same
 * sprite as this cell's own Image, and hides it otherwise. LockSpriteChess calls all four after
 * each click on the cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockSpriteChessItem : MonoBehaviour {

    public bool isAcive;

    public LockSpriteChessItem up;
    public LockSpriteChessItem down;
    public LockSpriteChessItem left;
    public LockSpriteChessItem right;

    /// <summary>
    /// These Images are compared against this cell's sprite; they are assigned separately from the
    /// neighbour cell references.
    /// </summary>
    public Image upsprite;
    public Image downsprite;
    public Image leftsprite;
    public Image rightsprite;

    /// <summary>
    /// This cell's own Image, cached in Start; the direction methods need it set before they run.
    /// </summary>
    private Image m_sprites;

    public Image upline;
    public Image downline;
    public Image leftline;
    public Image rightline;


    private void Start()
    {
        m_sprites = GetComponent<Image>();
    }


    public void isup()
    {
        // Without a neighbour in this direction, the line is left untouched.
        if (up == null)
        {
            return;
        }
        // For example, if the upper cell is active and upsprite shows the same sprite as this
        // cell, upline becomes visible; a different sprite hides it.
        if (up.isAcive && upsprite.sprite == m_sprites.sprite)
        {
            upline.Visiable();
        }
        else
        {
            upline.InVisiable();
        }
    }

    public void isdown()
    {
        if (down == null)
        {
            return;
        }
        if (down.isAcive && downsprite.sprite == m_sprites.sprite)
        {
            downline.Visiable();
        }
        else
        {
            downline.InVisiable();
        }
    }

    public void isleft()
    {
        if (left == null)
        {
            return;
        }
        if (left.isAcive && leftsprite.sprite == m_sprites.sprite)
        {
            leftline.Visiable();
        }
        else
        {
            leftline.InVisiable();
        }
    }

    public void isright()
    {
        if (right == null)
        {
            return;
        }
        if (right.isAcive && rightsprite.sprite == m_sprites.sprite)
        {
            rightline.Visiable();
        }
        else
        {
            rightline.InVisiable();
        }
    }
}
