/*
 * Every 2 seconds, swaps the Image to the next sprite in exchange and wraps after the last. The
 * index moves before each assignment, so with three sprites the order is 1, 2, 0, 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeImage : MonoBehaviour
{
    public Image images;
    public Sprite[] exchange;
    int ChangeNumber;
    float fingerTimer = 2;
    private void Update()
    {

        if (fingerTimer > 0)
        {
            fingerTimer -= Time.deltaTime;
        }
        if (fingerTimer < 0)
        {
            ChangeNumber++;
            if (ChangeNumber + 1 > exchange.Length)
            {
                ChangeNumber = 0;
            }
            images.sprite = exchange[ChangeNumber];
            fingerTimer = 2;
        }
    }
}
