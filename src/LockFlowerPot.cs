/*
 * Balance-scale puzzle with six pots. Each pot toggles between hanging on a pan and resting at its
 * own home spot under pos. Pots 0, 1 and 4 hang on the left pan, and pots 2, 3 and 5 on the right.
 * After every click, both pan weights are summed again from the m_key of each child's
 * LockMoveWoodItem. The board then tilts over 0.1 s toward the heavier side, or levels when the
 * sums are equal.
 */
using Ease;
using DG.Tweening;
using UnityEngine;

public class LockFlowerPot : LockBase
{
    public GameObject pos;
    public GameObject board;
    public Transform horleft;
    public Transform horright;
    /// <summary>
    /// One flag per pot, true while it hangs on a pan. Each click flips only its own pot's flag.
    /// </summary>
    public bool isPut1 = false;
    public bool isPut2 = false;
    public bool isPut3 = false;
    public bool isPut4 = false;
    public bool isPut5 = false;
    public bool isPut6 = false;
    /// <summary>
    /// Home transforms, one per pot in index order. Each holds the position and rotation restored
    /// when that pot is taken down.
    /// </summary>
    public Transform reseto;
    public Transform resetc;
    public Transform resetg;
    public Transform resety;
    public Transform resetr;
    public Transform resetp;
    /// <summary>
    /// Zeroed at the start of every click and rebuilt, so they hold only the current sums.
    /// </summary>
    private int leftWeight = 0;
    private int rightWeight = 0;
    public override void Btn_TriggerClick(int index)
    {
        leftWeight = 0;
        rightWeight = 0;
        if (index == 0)
        {
            if (!isPut1)
            {
                // Reparenting keeps the pot's world placement and makes it count toward the left
                // pan's total.
                m_Triggers[index].transform.SetParent(horleft.transform);
                isPut1 = !isPut1;
            }
            else
            {
                // Taking a pot down parents it back under pos and snaps it to its own home spot,
                // so it stops counting toward either pan.
                m_Triggers[index].transform.SetParent(pos.transform);
                m_Triggers[index].transform.position = reseto.transform.position;
                m_Triggers[index].transform.rotation = reseto.transform.rotation;
                isPut1 = !isPut1;
            }
        }
        else if (index == 1)
        {
            if (!isPut2)
            {
                m_Triggers[index].transform.SetParent(horleft.transform);
                isPut2 = !isPut2;
            }
            else
            {
                m_Triggers[index].transform.SetParent(pos.transform);
                m_Triggers[index].transform.position = resetc.transform.position;
                m_Triggers[index].transform.rotation = resetc.transform.rotation;
                isPut2 = !isPut2;
            }
        }
        else if (index == 2)
        {
            if (!isPut3)
            {
                m_Triggers[index].transform.SetParent(horright.transform);
                // Right-pan pots are moved first in the pan's sibling order.
                m_Triggers[index].transform.SetAsFirstSibling();
                isPut3 = !isPut3;
            }
            else
            {
                m_Triggers[index].transform.SetParent(pos.transform);
                m_Triggers[index].transform.position = resetg.transform.position;
                m_Triggers[index].transform.rotation = resetg.transform.rotation;
                isPut3 = !isPut3;
            }
        }
        else if (index == 3)
        {
            if (!isPut4)
            {
                m_Triggers[index].transform.SetParent(horright.transform);
                m_Triggers[index].transform.SetAsFirstSibling();
                isPut4 = !isPut4;
            }
            else
            {
                m_Triggers[index].transform.SetParent(pos.transform);
                m_Triggers[index].transform.position = resety.transform.position;
                m_Triggers[index].transform.rotation = resety.transform.rotation;
                isPut4 = !isPut4;
            }
        }
        else if (index == 4)
        {
            if (!isPut5)
            {
                m_Triggers[index].transform.SetParent(horleft.transform);

                isPut5 = !isPut5;
            }
            else
            {
                m_Triggers[index].transform.SetParent(pos.transform);
                m_Triggers[index].transform.position = resetr.transform.position;
                m_Triggers[index].transform.rotation = resetr.transform.rotation;
                isPut5 = !isPut5;
            }
        }
        else if (index == 5)
        {
            if (!isPut6)
            {
                m_Triggers[index].transform.SetParent(horright.transform);
                m_Triggers[index].transform.SetAsFirstSibling();
                isPut6 = !isPut6;
            }
            else
            {
                m_Triggers[index].transform.SetParent(pos.transform);
                m_Triggers[index].transform.position = resetp.transform.position;
                m_Triggers[index].transform.rotation = resetp.transform.rotation;
                isPut6 = !isPut6;
            }
        }

        // Every child of a pan must carry LockMoveWoodItem, since its m_key is read without a null
        // check.
        for (int i = 0; i < horleft.childCount; i++)
        {
            leftWeight += horleft.GetChild(i).GetComponent<LockMoveWoodItem>().m_key;
        }
        for (int j = 0; j < horright.childCount; j++)
        {
            rightWeight += horright.GetChild(j).GetComponent<LockMoveWoodItem>().m_key;
        }

        // Example: left pots weighing 3 and 2 against a right pot of 4 give 5 > 4, so the board
        // turns to +10 degrees on z.
        if (leftWeight > rightWeight)
        {
            // DORotate sets an absolute angle, so repeated clicks on the same side do not add up.
            board.transform.DORotate(new Vector3(0f, 0f, 10), 0.1f);
        }
        else if (leftWeight < rightWeight)
        {
            board.transform.DORotate(new Vector3(0f, 0f, -10), 0.1f);
        }
        else
        {
            board.transform.DORotate(new Vector3(0f, 0f, 0), 0.1f);
        }
    }
}
