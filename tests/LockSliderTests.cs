/*
 * Digit, sprite and slide locks: each tap steps a digit, a picture or a bolt; the key opens them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LockSliderTests : SceneTest
{
    /// <summary>
    /// Every text starts as "0", the value each digit lock begins from in these tests.
    /// </summary>
    static Text[] Texts(int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            Text text = Scene.Make("text" + i, null, true, typeof(Text)).GetComponent<Text>();
            text.text = "0";
            return text;
        }).ToArray();
    }

    static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();

    [Fact]
    public void LockClickSwitchNumber_SetsSixDigitsInTurnAndOpensOnTheKeyOrClearsThem()
    {
        // Three triggers drive six digits. As the taps below show, 1 raises the current digit, 2
        // lowers it, 0 moves on, and the sixth 0 judges all six.
        LockClickSwitchNumber lockNumber = Scene.Inactive<LockClickSwitchNumber>(3);
        lockNumber.m_Texts = Texts(6);
        lockNumber.m_Key = new[] { 2, 9, 0, 0, 0, 1 };
        Scene.Activate(lockNumber);
        // One raise on digit 0, then five moves that reach digit 5.
        Scene.Tap(lockNumber, 1, 0, 0, 0, 0, 0);
        Assert.Equal("1", lockNumber.m_Texts[0].text);
        // The sixth 0 checks 1, 0, 0, 0, 0, 0 against the key; it fails and clears digit 0 back to
        // "0".
        Scene.Tap(lockNumber, 0);
        Assert.Equal("0", lockNumber.m_Texts[0].text);
        Assert.False(Scene.IsOpen(lockNumber));
        // Two raises make digit 0 a 2, a lower takes digit 1 from 0 round to 9, four moves reach
        // digit 5, and a raise makes it 1.
        Scene.Tap(lockNumber, 1, 1, 0, 2, 0, 0, 0, 0, 1);
        Assert.Equal(new[] { "2", "9", "0", "0", "0", "1" }, lockNumber.m_Texts.Select(text => text.text));
        Assert.False(Scene.IsOpen(lockNumber));
        // This is the sixth move of this round, so the digits are judged, and they match.
        Scene.Tap(lockNumber, 0);
        Assert.True(Scene.IsOpen(lockNumber));
    }

    [Fact]
    public void LockSliderText_StepsTheTappedDigitRoundAndOpensOnTheKey()
    {
        // Three digits, each with m_MaxKey 3 values, and each tap steps its own digit.
        LockSliderText slider = Scene.Inactive<LockSliderText>(3);
        slider.m_Texts = Texts(3);
        slider.m_Key = new[] { 1, 2, 0 };
        slider.m_MaxKey = 3;
        Scene.Activate(slider);
        // Two taps make digit 1 a 2, and three taps on digit 2 wrap to 3 % 3 = 0.
        Scene.Tap(slider, 1, 1, 2, 2, 2);
        Assert.Equal(new[] { "0", "2", "0" }, slider.m_Texts.Select(text => text.text));
        Assert.False(Scene.IsOpen(slider));
        // One tap makes digit 0 a 1, giving the key 1, 2, 0.
        Scene.Tap(slider, 0);
        Assert.True(Scene.IsOpen(slider));
    }

    [Fact]
    public void LockSliderTextOther_StepsTheOtherDigitsAndOpensOnTheKeyHidingTheSkip()
    {
        LockSliderTextOther slider = Scene.Inactive<LockSliderTextOther>(3);
        slider.m_Texts = Texts(3);
        slider.m_Key = new[] { 1, 1, 2 };
        slider.Skipbutton = Scene.Make("skip");
        Scene.Activate(slider);
        // A tap steps the other two digits, not its own: tap 0 raises digits 1 and 2 to 1.
        Scene.Tap(slider, 0);
        Assert.Equal(new[] { "0", "1", "1" }, slider.m_Texts.Select(text => text.text));
        Assert.False(Scene.IsOpen(slider));
        // Tap 1 then steps digits 0 and 2, giving 1, 1, 2.
        Scene.Tap(slider, 1);
        Assert.True(Scene.IsOpen(slider));
        Assert.False(slider.Skipbutton.activeSelf);
    }

    [Fact]
    public void LockSpriteBase_StepsTheTappedPictureRoundAndOpensOnTheKey()
    {
        // Two pictures over three sprites; each tap moves a trigger on to the next sprite.
        LockSpriteBase lockSprite = Scene.Inactive<LockSpriteBase>(2);
        Sprite[] sprites = Sprites(3);
        lockSprite.m_Sprites = sprites;
        lockSprite.m_Key = new[] { 1, 2 };
        Scene.Activate(lockSprite);
        // Three taps wrap trigger 0 back to sprites[0]; two taps take trigger 1 to sprites[2].
        Scene.Tap(lockSprite, 0, 0, 0);
        Assert.Same(sprites[0], lockSprite.m_Triggers[0].sprite);
        Scene.Tap(lockSprite, 1, 1);
        Assert.Same(sprites[2], lockSprite.m_Triggers[1].sprite);
        Assert.False(Scene.IsOpen(lockSprite));
        // One more tap puts trigger 0 on sprites[1], matching key 1, 2.
        Scene.Tap(lockSprite, 0);
        Assert.True(Scene.IsOpen(lockSprite));
    }

    [Fact]
    public void LockSpriteChess_ShowsPiecesLinksLikeNeighboursAndOpensOnTheKey()
    {
        // Two pieces, both starting on sprites[0] and fully transparent, linked left and right and
        // sharing one line image.
        LockSpriteChess chess = Scene.Inactive<LockSpriteChess>(2);
        Sprite[] sprites = Sprites(2);
        chess.m_Sprites = sprites;
        chess.m_Key = new[] { 1, 1 };
        Image line = Scene.Make("line", null, true, typeof(Image)).GetComponent<Image>();
        LockSpriteChessItem[] items = chess.m_Triggers.Select(trigger =>
        {
            trigger.sprite = sprites[0];
            trigger.color = new Color(1, 1, 1, 0);
            return trigger.gameObject.AddComponent<LockSpriteChessItem>();
        }).ToArray();
        items[0].right = items[1];
        items[0].rightsprite = chess.m_Triggers[1];
        items[0].rightline = line;
        items[1].left = items[0];
        items[1].leftsprite = chess.m_Triggers[0];
        items[1].leftline = line;
        Scene.Activate(chess);
        Scene.Frames(1);
        // The first tap makes piece 0 opaque; the line stays hidden until piece 1 is tapped too.
        Scene.Tap(chess, 0);
        Assert.Equal(1f, chess.m_Triggers[0].color.a);
        Assert.Equal(0f, line.color.a);
        Scene.Tap(chess, 1);
        Assert.Equal(1f, line.color.a);
        // From here the line goes off and on with each tap, and the lock opens on the tap that
        // turns it on a second time, with key 1, 1.
        Scene.Tap(chess, 0);
        Assert.Equal(0f, line.color.a);
        Assert.False(Scene.IsOpen(chess));
        Scene.Tap(chess, 1);
        Assert.Equal(1f, line.color.a);
        Assert.True(Scene.IsOpen(chess));
    }

    [Fact]
    public void LockMoveBase_SlidesEachBoltAStepAndOpensOnTheKey()
    {
        // Two bolts. Bolt 0 starts at (5, 0), each step adds m_Distance (0, 10), and there are
        // m_MaxKey 2 positions.
        LockMoveBase lockMove = Scene.Inactive<LockMoveBase>(2);
        lockMove.m_MoveTrans = new[] { (RectTransform)Scene.Make("bolt0").transform, (RectTransform)Scene.Make("bolt1").transform };
        lockMove.m_MoveTrans[0].anchoredPosition = new Vector2(5, 0);
        lockMove.m_MaxKey = 2;
        lockMove.m_Distance = new Vector2(0, 10);
        lockMove.m_Key = new[] { 1, 1 };
        Scene.Activate(lockMove);
        // One step: (5, 0) + (0, 10) = (5, 10).
        Scene.Tap(lockMove, 0);
        Scene.Frames(2);
        Assert.Equal(new Vector2(5, 10), lockMove.m_MoveTrans[0].anchoredPosition);
        // A second step wraps back to position 0, at (5, 0).
        Scene.Tap(lockMove, 0);
        Scene.Frames(2);
        Assert.Equal(new Vector2(5, 0), lockMove.m_MoveTrans[0].anchoredPosition);
        // Bolt 1 at position 1 with bolt 0 back at 0 leaves the lock shut; one more step on bolt 0
        // gives 1, 1.
        Scene.Tap(lockMove, 1);
        Assert.False(Scene.IsOpen(lockMove));
        Scene.Tap(lockMove, 0);
        Assert.True(Scene.IsOpen(lockMove));
    }
}
