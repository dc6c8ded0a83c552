/*
 * Two-click move puzzle. An odd-numbered click picks up the first child of the clicked trigger,
 * tinted grey, together with the first child of the matching m_SonVerital entry. The next click
 * moves both to the front of the new slot's children. After each click, the children of trigger
 * TrueBtn are compared in sibling order with m_Truekey to open the lock.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockMoveWood : LockBase
{
    private int clickCount = 0;
    private int BeforeKey;
    private Transform moveObject;
    private Transform moveSonObject;
    public Transform[] m_SonVerital;

    private int moveNumber;

    public int TrueBtn;

    private Color grey2;

    public int[] m_Truekey;

    public override void Btn_TriggerClick(int index)
    {
        grey2.r = 0.6f;
        grey2.g = 0.6f;
        grey2.b = 0.6f;
        grey2.a = 1f;


        clickCount++;
        if (clickCount % 2 == 1)
        {
            // Clearing first means a click on an empty slot leaves nothing selected, so the
            // following click does nothing.
            moveObject = null;
            if (m_Triggers[index].transform.childCount != 0)
            {
                //父节点内的物体
                moveObject = m_Triggers[index].transform.GetChild(0);
                //父节点内父节点内的物体
                moveSonObject = m_SonVerital[index].transform.GetChild(0);
                moveObject.GetComponent<Image>().color = grey2;
            }
            BeforeKey = index;

        }
        else if (clickCount % 2 == 0)
        {
            if (moveObject == null)
            {
                return;
            }
            moveObject.GetComponent<Image>().color = Color.white;
            if (BeforeKey == index)
            {
                // Clicking the same slot twice just drops the selection; this and the empty case
                // return before the solution check.
                return;
            }
            //移动物体
            moveObject.SetParent(m_Triggers[index].transform);
            moveObject.SetAsFirstSibling();
            moveSonObject.SetParent(m_SonVerital[index].transform);
            moveSonObject.SetAsFirstSibling();

        }
        #region 操作
        if (m_Triggers[TrueBtn].transform.childCount >= m_Truekey.Length)
        {
            for (int i = 0; i < m_Truekey.Length; i++)
            {
                if (m_Triggers[TrueBtn].transform.GetChild(i).GetComponent<LockMoveWoodItem>().m_key != m_Truekey[i])
                {
                    return;
                }
            }
            LockOpen();
        }

        #endregion
    }
}
