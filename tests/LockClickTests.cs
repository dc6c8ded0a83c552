/*
 * Click locks: the key typed on the triggers opens them; a wrong key resets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The facts build locks with Scene.Inactive, set their public fields while inactive, then call
/// Scene.Activate and drive them with Scene.Tap, Play and Scene.Frames. Many wrong entries are
/// checked by a trigger's raycastTarget going false, then coming back after some frames.
/// </summary>
public class LockClickTests : SceneTest
{
    [Fact]
    public void LockClickBase_OpensOnTheKeyAndFlashesOnAWrongOne()
    {
        // The count gives the triggers tapped by index below, 0 to 2.
        LockClickBase lockBase = Scene.Inactive<LockClickBase>(3);
        int results = 0;
        UnityEvent result = new UnityEvent();
        // results counts calls of the single result event, so the last checks can see the lock
        // fire useRsult exactly once on opening.
        result.AddListener(() => results++);
        lockBase.useRsult = new[] { result };
        // The taps 2, 0, 1 match this key, while 1, 1, 1 differs from the first character on.
        lockBase.m_Key = "201";
        Scene.Activate(lockBase);
        // Its part is closed and opened again before it is played.
        Scene.Part(lockBase.gameObject).Close();
        Mediator.SendMassage("openPart", 0);

        // A wrong entry turns off raycastTarget on trigger 0 while its wrong-entry state runs.
        Scene.Tap(lockBase, 1, 1, 1);
        Assert.False(lockBase.m_Triggers[0].raycastTarget);
        // Taps made while the triggers are off are expected not to open the lock, even when they
        // spell the key.
        Scene.Tap(lockBase, 2, 0, 1);
        Assert.False(Scene.IsOpen(lockBase));

        // Five frames end the wrong-entry state: trigger 0 takes taps again and is white.
        Scene.Frames(5);
        Assert.True(lockBase.m_Triggers[0].raycastTarget);
        Assert.Equal(Color.white, lockBase.m_Triggers[0].color);
        Scene.Tap(lockBase, 2, 0, 1);
        Assert.True(Scene.IsOpen(lockBase));
        Assert.Equal(1, results);
        // Once the lock is open, none of its triggers takes taps.
        Assert.All(lockBase.m_Triggers, trigger => Assert.False(trigger.raycastTarget));
    }

    [Fact]
    public void LockClickBase1_ShowsTheProgressAndOpensOnFiveRightTaps()
    {
        LockClickBase1 lockBase = Scene.Inactive<LockClickBase1>(5);
        lockBase.m_Key = "31204";
        // Separate Sprite objects let Assert.Same tell which progress frame the screen shows.
        lockBase.m_Sprites = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        lockBase.Screen = Scene.Many<Image>(1)[0];
        Scene.Activate(lockBase);

        // Two right taps of "31204" put the screen on m_Sprites[2]. The wrong third tap, 0 where
        // the key wants 2, puts it back on m_Sprites[0].
        Scene.Tap(lockBase, 3, 1);
        Assert.Same(lockBase.m_Sprites[2], lockBase.Screen.sprite);
        Scene.Tap(lockBase, 0);
        Assert.Same(lockBase.m_Sprites[0], lockBase.Screen.sprite);
        // After the reset the key is entered again from its start, and only the fifth tap opens
        // the lock.
        Scene.Tap(lockBase, 3, 1, 2, 0);
        Assert.False(Scene.IsOpen(lockBase));
        Scene.Tap(lockBase, 4);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickInput_OpensOnTheKeyInAnyCaseAndTakesNoKeyPastTheLimit()
    {
        // A new keypad is made for each case, so text typed in one case does not carry into the
        // other.
        LockClickInput Keypad()
        {
            // The key texts differ in case from m_Key "Ab3D"; the second case expects them to open
            // the lock anyway.
            LockClickInput lockInput = Keys<LockClickInput>("a", "B", "3", "d");
            lockInput.m_Text = Scene.Many<Text>(1)[0];
            lockInput.m_Key = "Ab3D";
            foreach (Image key in lockInput.m_Triggers)
            {
                // The foreach variable is new on each pass, so each listener passes its own key's
                // item to Btn_TriggerClick.
                key.GetComponent<Button>().onClick.AddListener(() => lockInput.Btn_TriggerClick(key.GetComponent<LockClickInputManyItem>()));
            }
            return Scene.Activate(lockInput);
        }
        LockClickInput wrong = Keypad();
        // The taps enter a, B, d, 3 and 3 again, but the text keeps four characters, as many as
        // m_Key has. The fifth is dropped, and the wrong entry does not open the lock.
        Scene.Tap(wrong, 0, 1, 3, 2, 2);
        Assert.Equal("aBd3", wrong.m_Text.text);
        Assert.False(Scene.IsOpen(wrong));

        LockClickInput right = Keypad();
        Scene.Tap(right, 0, 1, 2);
        Assert.False(Scene.IsOpen(right));
        Scene.Tap(right, 3);
        // The text keeps the case as typed, "aB3d", while the match against "Ab3D" ignores case.
        Assert.Equal("aB3d", right.m_Text.text);
        Assert.True(Scene.IsOpen(right));
    }

    [Fact]
    public void LockClickInputMany_OpensOnTheLastCodeOnlyAfterTheOtherTwo()
    {
        // Triggers 3 and 4 are the edit keys, "backspace" and "delete".
        LockClickInputMany lockMany = Keys<LockClickInputMany>("1", "2", "3", "backspace", "delete");
        lockMany.m_Text = Scene.Many<Text>(1)[0];
        // "12" and "23" each show one of the two open objects, and "321" opens the lock. The test
        // enters "321" first, and again last after the other two.
        lockMany.m_Key = new[] { "12", "23", "321" };
        lockMany.open = Scene.Objects(2, false);
        lockMany.m_Part = Scene.Many<PartManager>(1)[0];
        lockMany.m_Part.m_PartView = Scene.Many<BaseView>(1)[0];
        Scene.Activate(lockMany);

        // "321" typed first stays in the text and opens nothing.
        Scene.Tap(lockMany, 2, 1, 0);
        Assert.Equal("321", lockMany.m_Text.text);
        // Traced against the asserts: delete empties the entry, "1" and "3" give "13", backspace
        // drops the "3", and "2" makes "12", the first code.
        Scene.Tap(lockMany, 4, 0, 2, 3, 1);
        Assert.True(lockMany.open[0].activeSelf);
        // Matching "12" shows open[0], hides the part's view and clears the text.
        Assert.False(lockMany.m_Part.m_PartView.gameObject.activeSelf);
        Assert.Equal("", lockMany.m_Text.text);

        // A fifth character flashes the text red and then clears the entry.
        Scene.Tap(lockMany, 0, 0, 0, 0, 0);
        // Four frames let the flash end, leaving the text empty and black again.
        Scene.Frames(4);
        Assert.Equal("", lockMany.m_Text.text);
        Assert.Equal(Color.black, lockMany.m_Text.color);
        // "23" shows open[1] but leaves the lock closed; "321" typed after both codes then opens
        // it.
        Scene.Tap(lockMany, 1, 2);
        Assert.True(lockMany.open[1].activeSelf);
        Assert.False(Scene.IsOpen(lockMany));
        Scene.Tap(lockMany, 2, 1, 0);
        Assert.True(Scene.IsOpen(lockMany));
    }

    [Fact]
    public void LockSelectBase_OpensWhenJustTheKeyTriggersAreSelected()
    {
        LockSelectBase lockSelect = Scene.Inactive<LockSelectBase>(3);
        // Tapping a trigger toggles its selection. Trigger 1 turns grey on the first tap and white
        // on the second, and the lock opens once the selection is 0 and 2.
        lockSelect.m_Key = new List<int> { 0, 2 };
        Scene.Activate(lockSelect);

        Scene.Tap(lockSelect, 0, 1);
        Assert.Equal(Color.grey, lockSelect.m_Triggers[1].color);
        Assert.False(Scene.IsOpen(lockSelect));
        Scene.Tap(lockSelect, 1);
        Assert.Equal(Color.white, lockSelect.m_Triggers[1].color);
        Scene.Tap(lockSelect, 2);
        Assert.True(Scene.IsOpen(lockSelect));
    }

    [Fact]
    public void LockClickOrder_OpensOnTheKeyTriggersAndFlashesOnAWrongOne()
    {
        LockClickOrder lockOrder = Scene.Inactive<LockClickOrder>(3);
        // The entry is judged after NeedClick taps, here two: 0 then 1 is wrong and turns the
        // triggers off.
        lockOrder.NeedClick = 2;
        lockOrder.m_Key = new List<int> { 0, 2 };
        Scene.Activate(lockOrder);

        Scene.Tap(lockOrder, 0, 1);
        Assert.False(lockOrder.m_Triggers[2].raycastTarget);
        Assert.False(Scene.IsOpen(lockOrder));
        // Five frames end the wrong-entry state. Taps 2 then 0, the reverse of m_Key's listing,
        // are expected to open the lock.
        Scene.Frames(5);
        Scene.Tap(lockOrder, 2, 0);
        Assert.True(Scene.IsOpen(lockOrder));
    }

    [Fact]
    public void LockClickOrderLIne_DrawsALineForEachRightTapAndWipesThemOnAWrongOne()
    {
        // The lock gets seventeen triggers, six key steps and six line images, the images starting
        // fully transparent.
        LockClickOrderLIne lockLine = Scene.Inactive<LockClickOrderLIne>(17);
        lockLine.m_Key = new List<int> { 5, 6, 7, 4, 12, 16 };
        lockLine.LineImage = Scene.Many<Image>(6);
        Array.ForEach(lockLine.LineImage, line => line.color = new Color(1, 1, 1, 0));
        lockLine.skipButton = Scene.Make("skip");
        Scene.Activate(lockLine);

        // Two right taps followed by two frames show LineImage[1] at full alpha.
        Scene.Tap(lockLine, 5, 6);
        Scene.Frames(2);
        Assert.Equal(1f, lockLine.LineImage[1].color.a);
        // 12 is wrong as the third tap, where the key wants 7. The triggers turn off, and three
        // frames later LineImage[0] is back at alpha 0.
        Scene.Tap(lockLine, 12);
        Assert.False(lockLine.m_Triggers[0].raycastTarget);
        Scene.Frames(3);
        Assert.Equal(0f, lockLine.LineImage[0].color.a);
        // Five right taps leave the lock closed; the sixth, 16, opens it and hides skipButton.
        Scene.Tap(lockLine, 5, 6, 7, 4, 12);
        Assert.False(Scene.IsOpen(lockLine));
        Scene.Tap(lockLine, 16);
        Assert.True(Scene.IsOpen(lockLine));
        Assert.False(lockLine.skipButton.activeSelf);
    }

    [Fact]
    public void LockClickManyTimes_OpensAfterThreeKeysInTurn()
    {
        // The lock has two triggers and three two-tap keys; active starts all off and inactive all
        // on.
        LockClickManyTimes lockMany = Scene.Inactive<LockClickManyTimes>(2);
        lockMany.m_Key = "01";
        lockMany.m_Key1 = "10";
        lockMany.m_Key2 = "11";
        lockMany.active = Scene.Objects(5, false);
        lockMany.inactive = Scene.Objects(3, true);
        Scene.Activate(lockMany);

        // The nth key found, counting from 0, turns off inactive[n]. active[1], active[3] and
        // active[4] come on with the first, second and third keys.
        Scene.Tap(lockMany, 0, 1);
        Assert.True(lockMany.active[1].activeSelf);
        Assert.False(lockMany.inactive[0].activeSelf);
        // 0, 0 matches none of the keys: active[2] stays off and the triggers turn off. Three
        // frames run before the next entry.
        Scene.Tap(lockMany, 0, 0);
        Assert.False(lockMany.active[2].activeSelf);
        Assert.False(lockMany.m_Triggers[0].raycastTarget);
        Scene.Frames(3);
        Scene.Tap(lockMany, 1, 0);
        Assert.True(lockMany.active[3].activeSelf);
        Assert.False(lockMany.inactive[1].activeSelf);
        Scene.Tap(lockMany, 1, 1);
        Assert.True(lockMany.active[4].activeSelf);
        Assert.False(lockMany.inactive[2].activeSelf);
        // All three keys entered in turn open the lock.
        Assert.True(Scene.IsOpen(lockMany));
    }

    [Fact]
    public void LockClickMClick_PlaysEachKeysAnimationAndOpensOnceAllThreeAreFound()
    {
        LockClickMClick lockM = Scene.Inactive<LockClickMClick>(2);
        // There are three two-tap keys and one DOTweenAnimation in doPlay per key.
        lockM.m_Key = new[] { "01", "10", "11" };
        lockM.light = Scene.Many<Image>(2);
        lockM.doPlay = Scene.Many<DOTweenAnimation>(3);
        Scene.Activate(lockM);

        // Key "01" starts doPlay[0].
        Scene.Tap(lockM, 0, 1);
        Assert.True(lockM.doPlay[0].isPlaying);
        // 0, 0 is no key, so the triggers turn off, and three frames run before the next taps.
        Scene.Tap(lockM, 0, 0);
        Assert.False(lockM.m_Triggers[0].raycastTarget);
        Scene.Frames(3);
        // 1, 1 starts doPlay[2], and 0, 1 repeats a key already found and leaves the lock closed.
        // 1, 0 then gives the last key, "10", and opens it, so the keys need not come in their
        // listed order.
        Scene.Tap(lockM, 1, 1, 0, 1);
        Assert.True(lockM.doPlay[2].isPlaying);
        Assert.False(Scene.IsOpen(lockM));
        Scene.Tap(lockM, 1, 0);
        Assert.True(Scene.IsOpen(lockM));
    }

    [Fact]
    public void LockClickFixedOrder_OpensOnEachCountInUnbrokenRunsAndResetsOtherwise()
    {
        LockClickFixedOrder lockFixed = Scene.Inactive<LockClickFixedOrder>(2);
        // Traced from the taps, m_Key[i] is the length of an unbroken run of taps on trigger i.
        lockFixed.m_Key = new[] { 2, 3 };
        Scene.Activate(lockFixed);

        // A run of one on trigger 0 followed by a switch to trigger 1 is wrong, since m_Key[0] =
        // 2, and trigger 1 turns off.
        Scene.Tap(lockFixed, 0, 1);
        Assert.False(lockFixed.m_Triggers[1].raycastTarget);
        Scene.Frames(5);
        // A run of three on trigger 0 overshoots m_Key[0] = 2 and is wrong as well.
        Scene.Tap(lockFixed, 0, 0, 0);
        Assert.False(lockFixed.m_Triggers[1].raycastTarget);
        Scene.Frames(5);
        // Three taps on trigger 1 then two on trigger 0 open the lock, so the runs may come in
        // either order.
        Scene.Tap(lockFixed, 1, 1, 1, 0);
        Assert.False(Scene.IsOpen(lockFixed));
        Scene.Tap(lockFixed, 0);
        Assert.True(Scene.IsOpen(lockFixed));

        LockClickFixedOrder single = Scene.Inactive<LockClickFixedOrder>(2);
        // With m_Key {1, 2}, one tap on trigger 0 and two on trigger 1 open the lock.
        single.m_Key = new[] { 1, 2 };
        Scene.Tap(Scene.Activate(single), 0, 1, 1);
        Assert.True(Scene.IsOpen(single));
    }

    [Fact]
    public void LockClickPiano_OpensOnTheTuneAndShowsTheKeysForASecondOnAWrongOne()
    {
        LockClickPiano piano = Scene.Inactive<LockClickPiano>(3);
        // The tune is triggers 2, 0, 1, and only two key-down images are given, indices 0 and 1.
        piano.m_TrueKey = new[] { 2, 0, 1 };
        piano.m_KeyDownImage = Scene.Many<Image>(2);
        Array.ForEach(piano.m_KeyDownImage, image => image.enabled = false);
        Scene.Activate(piano);

        // The wrong tune 2, 1, 1 shows m_KeyDownImage[1] and turns the triggers off; eleven frames
        // later the image is hidden again.
        Scene.Tap(piano, 2, 1, 1);
        Assert.False(Scene.IsOpen(piano));
        Assert.True(piano.m_KeyDownImage[1].enabled);
        Assert.False(piano.m_Triggers[0].raycastTarget);
        Scene.Frames(11);
        Assert.False(piano.m_KeyDownImage[1].enabled);
        Scene.Tap(piano, 2, 0, 1);
        Assert.True(Scene.IsOpen(piano));
    }

    [Fact]
    public void LockClickStar_OpensWhenEachFrameGetsItsTriggerAndEndsTheRoundAfterFiveTaps()
    {
        LockClickStar star = Scene.Inactive<LockClickStar>(5);
        // Each frame gets its own Sprite, so Assert.Same can tell them apart.
        star.SpriteFrames = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        star.change = Scene.Many<Image>(1)[0];
        star.startBtn = Scene.Trigger(star.transform, "start");
        // The start button calls StarGameInit, after which change shows SpriteFrames[0].
        star.startBtn.GetComponent<Button>().onClick.AddListener(star.StarGameInit);
        Scene.Activate(star);

        Scene.Tap(star.startBtn);
        Assert.Same(star.SpriteFrames[0], star.change.sprite);
        // Five taps end a round: with the fifth wrong (0 where 4 opens it below), the lock stays
        // closed and trigger 4 turns off.
        Play(star, 2, 1, 3, 0, 0);
        Assert.False(Scene.IsOpen(star));
        Assert.False(star.m_Triggers[4].raycastTarget);
        // The start button begins a new round, and 2, 1, 3, 0, 4 then opens the lock.
        Scene.Tap(star.startBtn);
        Play(star, 2, 1, 3, 0);
        Assert.False(Scene.IsOpen(star));
        Play(star, 4);
        Assert.True(Scene.IsOpen(star));
    }

    [Fact]
    public void LockClickBonus_OpensAfterThreeRightSumsAndShowsWrongOnAWrongOneOrTheTimeOut()
    {
        LockClickBonus bonus = Scene.Inactive<LockClickBonus>(7);
        // time shows the countdown and m_Texts holds the three numbers. m_clickTexts[3] to [6]
        // hold the answers that Choice reads.
        bonus.time = Scene.Many<Text>(1)[0];
        bonus.m_Texts = Scene.Many<Text>(3);
        bonus.m_clickTexts = Scene.Many<Text>(7);
        bonus.select = Scene.Make("select", null, false);
        bonus.wrong = Scene.Make("wrong", null, false);
        Scene.Activate(bonus);
        // Choice taps triggers 0 to 2 in ascending order of their numbers and expects select to
        // show. It returns the first answer trigger from 3 to 6 whose text equals the sum, or
        // differs from it when right is false. For 7, 2, 5 it taps 1, 2, 0 and looks for "14".
        int Choice(bool right)
        {
            Scene.Tap(bonus, new[] { 0, 1, 2 }.OrderBy(i => int.Parse(bonus.m_Texts[i].text)).ToArray());
            Assert.True(bonus.select.activeSelf);
            string sum = bonus.m_Texts.Sum(text => int.Parse(text.text)).ToString();
            return Enumerable.Range(3, 4).First(i => (bonus.m_clickTexts[i].text == sum) == right);
        }

        bonus.StartGame();
        // A frame with 1f leaves the timer text at "44"; a frame with 45f runs the time out and
        // shows wrong.
        Scene.Frames(1, 1f);
        Assert.Equal("44", bonus.time.text);
        Scene.Frames(1, 45f);
        Assert.True(bonus.wrong.activeSelf);
        // wrong is hidden by hand so the next check can see a wrong answer show it again.
        bonus.wrong.SetActive(false);
        bonus.StartGame();
        Scene.Tap(bonus, Choice(false));
        Assert.True(bonus.wrong.activeSelf);
        bonus.StartGame();
        // Three right sums in a row after a single StartGame open the lock; it is still closed
        // before each tap.
        for (int round = 0; round < 3; round++)
        {
            Assert.False(Scene.IsOpen(bonus));
            Scene.Tap(bonus, Choice(true));
        }
        Assert.True(Scene.IsOpen(bonus));
    }

    [Fact]
    public void LockClickSwitch_TurnsEachSwitchAndOpensOnTheKeyOrTurnsThemBackOnAWrongOne()
    {
        LockClickSwitch lockSwitch = Scene.Inactive<LockClickSwitch>(2);
        // Each turn adds m_Power, 90, to a trigger's z angle, so two turns of trigger 1 give 180.
        lockSwitch.m_Key = "0011";
        lockSwitch.m_Power = 90;
        Scene.Activate(lockSwitch);

        Play(lockSwitch, 1, 1);
        Assert.Equal(180f, lockSwitch.m_Triggers[1].transform.localEulerAngles.z);
        // Wrong turns are judged once the turns, both ways taken, make three: the third turns the switches back.
        Play(lockSwitch, 0);
        Assert.False(lockSwitch.m_Triggers[0].raycastTarget);
        // Eleven frames later the triggers take taps again and trigger 1 is back at 0 degrees.
        Scene.Frames(11);
        Assert.True(lockSwitch.m_Triggers[0].raycastTarget);
        Assert.Equal(0f, lockSwitch.m_Triggers[1].transform.localEulerAngles.z);
        // 0, 0, 1 are right but leave the lock closed; the fourth turn, 1, completes "0011".
        Play(lockSwitch, 0, 0, 1);
        Assert.False(Scene.IsOpen(lockSwitch));
        Play(lockSwitch, 1);
        Assert.True(Scene.IsOpen(lockSwitch));
    }

    /// <summary>
    /// A lock whose triggers are keys carrying these texts.
    /// </summary>
    static T Keys<T>(params string[] keys) where T : LockBase
    {
        // There is one trigger per key text: trigger i carries keys[i], so tapping index i enters
        // keys[i].
        T lockBase = Scene.Inactive<T>(keys.Length);
        for (int i = 0; i < keys.Length; i++)
        {
            lockBase.m_Triggers[i].gameObject.AddComponent<LockClickInputManyItem>().str = keys[i];
        }
        return lockBase;
    }

    /// <summary>
    /// Taps each trigger in turn, letting the frames after each tap run.
    /// </summary>
    static void Play(LockBase lockBase, params int[] indices)
    {
        // Two frames run after each tap, so the lock settles before the next one.
        foreach (int index in indices)
        {
            Scene.Tap(lockBase, index);
            Scene.Frames(2);
        }
    }
}
