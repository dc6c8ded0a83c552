/*
 * Steps the Image through the sprites in exchange every 2 seconds, then hides it for 1 second and
 * restarts from the first sprite. isStop picks which timer runs: fingerTimer while cycling, Timer
 * while hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Exchangeimage2 : MonoBehaviour
{
    public Image images;
    public Sprite[] exchange;
    int ChangeNumber;
    bool isStop;
    float fingerTimer = 2;
    float Timer = 1;
    private void Update()
    {
        if (!isStop)
        {
            if (fingerTimer > 0)
            {
                fingerTimer -= Time.deltaTime;
            }
            if (fingerTimer < 0)
            {
                ChangeNumber++;
                // With three sprites, index 3 would be past the end, so the image is hidden here
                // and the other branch counts down to the restart.
                if (ChangeNumber + 1 > exchange.Length)
                {
                    isStop = true;
                    images.enabled = false;
                    Timer = 1;
                    return;
                }
                fingerTimer = 2;
                images.sprite = exchange[ChangeNumber];
            }
        }
        else
        {
            if (Timer > 0)
            {
                Timer -= Time.deltaTime;
            }
            if (Timer < 0)
            {
                isStop = false;
                images.enabled = true;
                ChangeNumber = 0;
                fingerTimer = 2;
                images.sprite = exchange[ChangeNumber];
            }
        }
    }
}
