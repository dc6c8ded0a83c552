/*
 * Every 2 seconds, fades the next image up and back over two 0.5 s loops; after the last image, it
 * pauses 5 s and restarts from the first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButterFlyAnim : MonoBehaviour {
    public Image[] images;
    int ChangeNumber;
    bool isStop;
    float fingerTimer = 2;
    float Timer = 1;
	private void Update()
	{
        if (fingerTimer > 0)
        {
            fingerTimer -= Time.deltaTime;
        }
        if (fingerTimer < 0)
        {
            // After the last image ChangeNumber equals Length, so the index resets here instead of
            // reading past the end.
            if (ChangeNumber + 1 > images.Length)
            {
                ChangeNumber = 0;
                fingerTimer = 5;
            }
            else
            {
                images[ChangeNumber].DOFade(1, 0.5f).SetLoops(2, LoopType.Yoyo);
                ChangeNumber++;
                fingerTimer = 2;
            }
        }

	}
}
