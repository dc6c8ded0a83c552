/*
 * Counts complete calls; once the count reaches needNumber it hides closeObjects, shows
 * openObjects, then invokes each useRsult event in order.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class MulitComplete : MonoBehaviour
{
    private int countNumber = 0;
    public int needNumber;
    public GameObject[] closeObjects;
    public GameObject[] openObjects;
    public UnityEvent[] useRsult;
    public void complete()
    {
        countNumber ++;
        // The count is never reset: with needNumber 3, calls one and two do nothing and every
        // later call repeats the switch.
        if (countNumber >= needNumber)
        {
            for (int i = 0; i < closeObjects.Length; i++)
            {
                closeObjects[i].SetActive(false);
            }
            for (int i = 0; i < openObjects.Length; i++)
            {
                openObjects[i].SetActive(true);
            }
            for (int i = 0; i < useRsult.Length; i++)
            {
                useRsult[i].Invoke();
            }
        }
    }
}
