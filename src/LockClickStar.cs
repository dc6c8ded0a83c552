/*
 * Timed matching lock. StarGameInit starts a round showing the first of SpriteFrames. Each click
 * compares the frame currently shown with the one frame tied to that button, counts a match in
 * ordertrue, and then ImageReplace shows the next frame after 0.1 s. The lock opens when the
 * matches equal the number of frames. Otherwise the round ends after five clicks, the image hides,
 * and the start button must be pressed again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LockClickStar : LockBase
{
    public Sprite[] SpriteFrames;
    public Image change;
    int endNumber;
    int ordertrue;
    int nextFrame = 1;
    bool isPlaying;
    public Image startBtn;

    public void StarGameInit()
    {  
        // Ignored while a round is running, so pressing start again cannot reset the counters
        // mid-round.
        if (!isPlaying)
        {
            startBtn.raycastTarget = false;
            for (int i = 0; i < 5; i++)
            {
                m_Triggers[i].raycastTarget = true;
            }
            change.Show();
            change.raycastTarget = false;
            change.sprite = SpriteFrames[0];
            ordertrue = 0;
            nextFrame = 1;
            isPlaying = true;
        }
       
    }

    public override void Btn_TriggerClick(int index)
    {
        // Button-to-frame pairing: button 0 needs frame 3, button 1 frame 1, button 2 frame 0,
        // button 3 frame 2 and button 4 frame 4. The check reads the sprite before the delayed
        // swap, so it uses the frame visible at click time.
        if (index == 0)
        {
            if (change.sprite == SpriteFrames[3])
                ordertrue++;
            StartCoroutine(ImageReplace());


        }
        else if (index == 1)
        {
            if (change.sprite == SpriteFrames[1])
                ordertrue++;
            StartCoroutine(ImageReplace());
        }
        else if (index == 2)
        {
            if (change.sprite == SpriteFrames[0])
                ordertrue++;
            StartCoroutine(ImageReplace());
        }
        else if (index ==3)
        {
            if (change.sprite == SpriteFrames[2])
                ordertrue++;
            StartCoroutine(ImageReplace());
        }
        else if (index ==4)
        {
            if (change.sprite == SpriteFrames[4])
                ordertrue++;
            StartCoroutine(ImageReplace());
        }

        if (ordertrue == SpriteFrames.Length)
        {
            LockOpen();
        }
        else
        {
            // Counts clicks that did not open the lock. At five, input moves back to the start
            // button.
            endNumber++;
            if (endNumber == 5)
            {
                for (int i = 0; i < 5; i++)
                {
                    m_Triggers[i].raycastTarget = false;
                }
                startBtn.raycastTarget = true;
                isPlaying = false;
                endNumber = 0;
                change.Hide();
            }
          
        }
    }
    IEnumerator ImageReplace()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < SpriteFrames.Length; i++)
        {
            change.sprite = SpriteFrames[nextFrame];
        }
        // Wraps 4 back to 0, so after the first frame 0 the display cycles through frames 1, 2, 3,
        // 4, 0. Five frames are expected.
        nextFrame++;
        if (nextFrame == 5)
        {
            nextFrame = 0;
        }
    }


}
