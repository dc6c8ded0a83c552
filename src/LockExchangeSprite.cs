/*
 * Swap puzzle. Clicks come in pairs: the first greys the chosen trigger and remembers its
 * position, and the second swaps the two triggers' positions and their entries in key. After every
 * click, key is compared with TrueKey entry by entry, and the lock opens once they all match.
 */
using Ease;
using UnityEngine;
using UnityEngine.UI;

public class LockExchangeSprite : LockBase
{
    Vector2 beforePosition;
    int Beforeindex;
    Vector2 NullPosition;
    int clickCount;
    int BeforeKey;
    int MidKey;
    float value =0.6f;
    public int [] key;
    public int [] TrueKey;
    Color grey2 = new Color(0.6f, 0.6f, 0.6f, 1);

    // Start is called before the first frame update
    void Start()
    {
        m_Triggers[0].GetComponent<Image>().color = Color.white;
    }

    public override void Btn_TriggerClick(int index)
    {

        // Rebuilds the selection grey from value on each click.
        grey2.r = value;
        grey2.g = value;
        grey2.b = value;
        grey2.a = 1;

        clickCount++;
        
        // Odd counts select and even counts swap. Clicking the same trigger twice swaps it with
        // itself, so the only effect is clearing the grey.
        if (clickCount % 2 == 1)
        {
            
            m_Triggers[index].GetComponent<Image>().color = grey2;
            Beforeindex = index;
            beforePosition =m_Triggers[index].rectTransform.position;
            BeforeKey = index;
           

        }
        else if (clickCount % 2 == 0)
        {

            m_Triggers[Beforeindex].GetComponent<Image>().color = Color.white;
            NullPosition =m_Triggers[index].rectTransform.position;
            m_Triggers[index].rectTransform.position = beforePosition;
            m_Triggers[Beforeindex].rectTransform.position = NullPosition;
            MidKey = key[index];
            key[index] = key[BeforeKey];
            key[BeforeKey] = MidKey;

        }
        // Only the first TrueKey.Length entries of key are compared.
        for (int i = 0; i < TrueKey.Length; i++)
        {
            if (key[i] != TrueKey[i])
            {
                return;
            }
        }
        LockOpen();
    }
    
}
