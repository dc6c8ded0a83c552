/*
 * Keypad lock with three codes. Entering m_Key[0] or m_Key[1] shows the matching object in open,
 * closes m_Part and clears the entry. m_Key[2] opens the lock only after both of those have been
 * found. Key items carry their text in LockClickInputManyItem.str, where "backspace" and "delete"
 * edit the entry instead of adding to it.
 */
using UnityEngine;
using System.Collections.Generic; 
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
///  复杂输入密码
/// </summary>
public class LockClickInputMany : LockBase
{
    public Text m_Text;

    public string[] m_Key;

    public GameObject[] open;

    List<string> stringList = new List<string>();

    /// <summary>
    /// 最大长度
    /// </summary>
    public int MaxKey = 4;

    bool[] isTrue = new bool[2];
   
    public override void Btn_TriggerClick(int index)
    {
        // Restores full text alpha at once before each key is handled.
        m_Text.DOFade(1f, 0);
        switch ( m_Triggers[index].GetComponent<LockClickInputManyItem>().str)
        {
            case "backspace":
                if(stringList.Count!=0)
                    stringList.RemoveAt(stringList.Count-1);
                break;
            case "delete":
                stringList.Clear();
                break;
            default:
                stringList.Add( m_Triggers[index].GetComponent<LockClickInputManyItem>().str);
                break;
        }
        // A key that takes the entry past MaxKey is still added. The text then flashes red three
        // times and the entry is cleared; with MaxKey 4, the fifth character triggers this.
        if (stringList.Count <= MaxKey)
        {
            string temp = string.Empty;
            foreach (var item in stringList)
            {
                temp += item;
            }
            if (m_Text != null)
                m_Text.text = temp;
            if (temp == m_Key[0])
            {
                open[0].SetActive(true);
                m_Part.Close();
                isTrue[0] = true;
                stringList.Clear();
                UpdataShow();
            }
            else if (temp == m_Key[1])
            {
                open[1].SetActive(true);
                isTrue[1] = true;
                stringList.Clear();
                UpdataShow();
                m_Part.Close();
            }
            else if (temp == m_Key[2]&&isTrue[0]&&isTrue[1])
            {
                LockOpen();
            }
        }
        else
        {
            m_Text.DOColor(Color.red, 0.1f).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
              {
                  stringList.Clear();
                  UpdataShow();
                  m_Text.color = Color.black;
              });

        }
    }

    void UpdataShow()
    {
        string temp = string.Empty;
        foreach (var item in stringList)
        {
            temp += item;
        }
        if (m_Text != null)
            m_Text.text = temp;
    }
}
