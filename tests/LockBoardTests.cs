/*
 * Board locks: pieces stepped, moved or swapped by taps open the lock when they reach the key.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The count passed to Scene.Inactive matches the m_Triggers indices each test taps; Scene.Tap
/// takes trigger indices in order.
/// </summary>
public class LockBoardTests : SceneTest
{
    /// <summary>
    /// Each digit is a neighbour's index: "02" gives {0, 2}; subtracting '0' limits neighbours to
    /// indices 0 to 9.
    /// </summary>
    static LockClickPoint[] Points(params string[] next)
    {
        return next.Select(digits =>
        {
            LockClickPoint point = Scene.Make("point").AddComponent<LockClickPoint>();
            point.NextIndex = digits.Select(c => c - '0').ToArray();
            return point;
        }).ToArray();
    }

    [Fact]
    public void LockMozeBase_StepsEachBarRoundItsPlacesAndOpensOnTheKey()
    {
        LockMozeBase lockBase = Scene.Inactive<LockMozeBase>(2);
        RectTransform[] bars = Scene.Many<Image>(2).Select(i => i.rectTransform).ToArray();
        bars[1].anchoredPosition = new Vector2(0, 50);
        lockBase.m_MoveTrans = bars;
        lockBase.m_MaxKey = 3;
        lockBase.m_Key = new[] { 2, 1 };
        lockBase.m_Distance = new Vector2(10, 0);
        Scene.Activate(lockBase);

        // With m_MaxKey 3, three taps take bar 0 round to step 0, at (0, 0); one tap moves bar 1
        // by m_Distance, from (0, 50) to (10, 50). Bar 0 is not at its key 2, so the lock stays
        // shut.
        Scene.Tap(lockBase, 0, 0, 0, 1);
        Scene.Frames(2);
        Assert.Equal(Vector2.zero, bars[0].anchoredPosition);
        Assert.Equal(new Vector2(10, 50), bars[1].anchoredPosition);
        Assert.False(Scene.IsOpen(lockBase));
        // Two more taps put bar 0 at step 2, 2 × 10 = 20 along x, and both bars now match {2, 1}.
        Scene.Tap(lockBase, 0, 0);
        Scene.Frames(2);
        Assert.Equal(new Vector2(20, 0), bars[0].anchoredPosition);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockMoveWood_MovesTopPiecesBetweenPegsAndOpensWhenTheKeyIsStacked()
    {
        LockMoveWood lockBase = Scene.Inactive<LockMoveWood>(3);
        lockBase.m_SonVerital = Scene.Many<Image>(3).Select(i => i.transform).ToArray();
        for (int key = 1; key <= 2; key++)
        {
            // Both pieces, keys 1 and 2, start on peg 0, with one shadow each under the first
            // m_SonVerital column.
            Scene.Make("piece", lockBase.m_Triggers[0].transform, true, typeof(Image), typeof(LockMoveWoodItem)).GetComponent<LockMoveWoodItem>().m_key = key;
            Scene.Make("shadow", lockBase.m_SonVerital[0]);
        }
        lockBase.TrueBtn = 2;
        lockBase.m_Truekey = new[] { 1, 2 };
        Scene.Activate(lockBase);
        Transform peg = lockBase.m_Triggers[0].transform;

        Scene.Tap(lockBase, 0);
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f), peg.GetChild(0).GetComponent<Image>().color);
        // Tapping peg 0 again, then the empty peg 1 and peg 0, moves nothing: both pieces stay on
        // peg 0 and the grey tint is gone.
        Scene.Tap(lockBase, 0, 1, 0);
        Assert.Equal(Color.white, peg.GetChild(0).GetComponent<Image>().color);
        Assert.Equal(2, peg.childCount);
        // Read as source and target pairs, 0 to 2 twice moves both pieces, and two shadows, to peg
        // 2; the lock stays shut, so the order of the stack counts, not only the peg.
        Scene.Tap(lockBase, 0, 2, 0, 2);
        Assert.Equal(2, lockBase.m_SonVerital[2].childCount);
        Assert.False(Scene.IsOpen(lockBase));
        // Pairs 2 to 1, 2 to 0, 1 to 2 and 0 to 2 take both pieces off peg 2 and stack them back
        // the other way round, which opens the lock.
        Scene.Tap(lockBase, 2, 1, 2, 0, 1, 2, 0, 2);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockFlowerPot_TiltsTheBoardToTheHeavierSideAndPutsPotsBack()
    {
        LockFlowerPot lockBase = Scene.Inactive<LockFlowerPot>(6);
        int[] weights = { 3, 1, 3, 1, 1, 1 };
        for (int i = 0; i < 6; i++)
        {
            lockBase.m_Triggers[i].gameObject.AddComponent<LockMoveWoodItem>().m_key = weights[i];
        }
        lockBase.pos = Scene.Make("pos");
        lockBase.board = Scene.Make("board");
        lockBase.horleft = Scene.Make("left", lockBase.board.transform).transform;
        lockBase.horright = Scene.Make("right", lockBase.board.transform).transform;
        Transform[] resets = Scene.Many<Image>(6).Select(i => i.transform).ToArray();
        resets[0].position = new Vector3(5, 6, 0);
        resets[0].localEulerAngles = new Vector3(0, 0, 30);
        (lockBase.reseto, lockBase.resetc, lockBase.resetg) = (resets[0], resets[1], resets[2]);
        (lockBase.resety, lockBase.resetr, lockBase.resetp) = (resets[3], resets[4], resets[5]);
        Scene.Activate(lockBase);
        Transform board = lockBase.board.transform, pot = lockBase.m_Triggers[0].transform;

        float[] tilts = new float[4];
        // Pot 0 goes on, then pots 2, 3 and 5, then 1 and 4, then pot 0 is tapped off; the board
        // reads 10, -10, 0 and -10, level when all six pots, weights totalling 10, are on.
        int[][] taps = { new[] { 0 }, new[] { 2, 3, 5 }, new[] { 1, 4 }, new[] { 0 } };
        for (int i = 0; i < 4; i++)
        {
            Scene.Tap(lockBase, taps[i]);
            Scene.Frames(2);
            tilts[i] = board.localEulerAngles.z;
        }
        Assert.Equal(new[] { 10f, -10f, 0f, -10f }, tilts);
        // Taken off, pot 0 hangs under pos again at reseto's position and 30-degree angle.
        Assert.Same(lockBase.pos.transform, pot.parent);
        Assert.Equal(resets[0].position, pot.position);
        Assert.Equal(30f, pot.localEulerAngles.z);
    }

    [Fact]
    public void LockExchangeSprite_SwapsTwoTappedPiecesAndOpensWhenAllAreInPlace()
    {
        LockExchangeSprite lockBase = Scene.Inactive<LockExchangeSprite>(3);
        Image[] t = lockBase.m_Triggers;
        for (int i = 0; i < 3; i++)
        {
            t[i].transform.position = new Vector3(100 * i, 0, 0);
        }
        lockBase.key = new[] { 0, 1, 2 };
        lockBase.TrueKey = new[] { 1, 2, 0 };
        Scene.Activate(lockBase);

        // The first tap selects and greys a piece; the second swaps the two and clears the tint.
        Scene.Tap(t[0]);
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f), t[0].color);
        Scene.Tap(t[1]);
        Assert.Equal(Color.white, t[0].color);
        Assert.False(Scene.IsOpen(lockBase));
        Scene.Tap(lockBase, 1, 2);
        // Swapping 0 with 1, then 1 with 2, leaves pieces 0, 1 and 2 at x 100, 200 and 0, that is
        // slots 1, 2 and 0, matching TrueKey.
        Assert.Equal(new[] { 100f, 200f, 0f }, t.Select(i => i.transform.position.x));
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickExangeGem_MovesAGemIntoTheNearbyGapAndOpensOnTheKey()
    {
        LockClickExangeGem lockBase = Scene.Inactive<LockClickExangeGem>(7);
        Sprite[] sprites = Enumerable.Range(0, 7).Select(i => new Sprite()).ToArray();
        lockBase.m_Sprite = sprites;
        lockBase.m_Key = new[] { 2, 1, 3, 0, 4, 5, 6 };
        lockBase.m_Truekey = new[] { 0, 1, 2, 3, 4, 5, 6 };
        Scene.Activate(lockBase);
        Image[] t = lockBase.m_Triggers;

        // Sprite 0 acts as the gap, here at trigger 3; taps on 6 and on the gap itself change no
        // sprite.
        Scene.Tap(lockBase, 6, 3);
        Assert.Equal(new[] { 2, 1, 3, 0, 4, 5, 6 }, t.Select(i => sprites.ToList().IndexOf(i.sprite)));
        // Tapping 2 swaps its sprite with the gap's; tapping 0 then swaps again, so every trigger
        // shows its own index, the m_Truekey order.
        Scene.Tap(lockBase, 2);
        Assert.Same(sprites[3], t[3].sprite);
        Assert.Same(sprites[0], t[2].sprite);
        Assert.False(Scene.IsOpen(lockBase));
        Scene.Tap(lockBase, 0);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickExangeLine_SwapsLineEndsAndOpensWhenEveryColourMeetsItsSlot()
    {
        LockClickExangeLine lockBase = Scene.Inactive<LockClickExangeLine>(5);
        Image[][] lines = Enumerable.Range(0, 5).Select(c => Scene.Many<Image>(5)).ToArray();
        (lockBase.red, lockBase.blue, lockBase.orange) = (lines[0], lines[1], lines[2]);
        (lockBase.green, lockBase.yellow) = (lines[3], lines[4]);
        lockBase.TrueKey = new[] { 0, 1, 2, 3, 4 };
        Scene.Activate(lockBase);

        // Before any tap, red shows exactly one opaque segment, at index 4.
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 5).Where(i => lines[0][i].color.a == 1));
        Scene.Tap(lockBase, 0, 1, 2, 2);
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, 5).Where(i => lines[0][i].color.a == 1));
        Assert.Equal(1f, lines[1][4].color.a);
        Assert.Equal(1f, lines[2][3].color.a);
        Scene.Tap(lockBase, 1, 3, 2, 4);
        Assert.False(Scene.IsOpen(lockBase));
        Scene.Tap(lockBase, 3, 4);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickArrow_MovesTheSelectedPieceOnlyToANextEmptyPoint()
    {
        LockClickArrow lockBase = Scene.Inactive<LockClickArrow>(4);
        Sprite[] sprites = { new Sprite(), new Sprite() };
        lockBase.m_Sprites = sprites;
        lockBase.m_key = new[] { 1, 0, 0, 2 };
        lockBase.m_Truekey = new[] { 0, 0, 1, 2 };
        lockBase.m_PointNextIndex = Points("1", "02", "13", "2");
        Scene.Activate(lockBase);
        Image[] t = lockBase.m_Triggers;

        Assert.Equal(0f, t[1].color.a);
        Assert.Same(sprites[1], t[3].sprite);
        // 0 selects, 3 selects its own piece, and 1 is not next to 3, so nothing moves.
        Scene.Tap(lockBase, 0, 3, 1);
        Assert.Equal(0f, t[1].color.a);
        // Point 2 is not next to 0, so the piece at 0 stays.
        Scene.Tap(lockBase, 0, 2);
        Assert.Equal(0f, t[2].color.a);
        // Point 1 is empty and next to 0, so the selected piece moves there and stays selected;
        // one more tap on 2 moves it on, giving {0, 0, 1, 2}.
        Scene.Tap(lockBase, 1);
        Assert.Equal(0f, t[0].color.a);
        Assert.Equal(1f, t[1].color.a);
        Assert.Same(sprites[0], t[1].sprite);
        Assert.False(Scene.IsOpen(lockBase));
        Scene.Tap(lockBase, 2);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickChessBoard_StartsOnlyFromTheKnightAndOpensOnTheKey()
    {
        LockClickChessBoard lockBase = Scene.Inactive<LockClickChessBoard>(3);
        lockBase.chessImages = Scene.Many<Image>(3);
        lockBase.chessSprites = new[] { new Sprite(), new Sprite() };
        lockBase.m_key = new[] { 2, 0, 1 };
        lockBase.m_Truekey = new[] { 2, 1, 0 };
        lockBase.m_PointNextIndex = Points("1", "02", "1");
        Scene.Activate(lockBase);
        Image[] chess = lockBase.chessImages;

        // The key-2 piece at point 0 stays put even beside the empty point 1.
        Scene.Tap(lockBase, 0, 1);
        Assert.Equal(0f, chess[1].color.a);
        Assert.Same(lockBase.chessSprites[1], chess[0].sprite);
        // The key-1 piece at point 2 does move to point 1, giving {2, 1, 0}, which is m_Truekey.
        Scene.Tap(lockBase, 2, 1);
        Assert.Equal(0f, chess[2].color.a);
        Assert.Same(lockBase.chessSprites[0], chess[1].sprite);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickDrawLine_DrawsEachLineOnceAlongNextPointsAndOpensWhenAllAreDrawn()
    {
        LockClickDrawLine lockBase = Scene.Inactive<LockClickDrawLine>(10);
        lockBase.m_Images = Scene.Many<Image>(16);
        foreach (Image line in lockBase.m_Images)
        {
            line.color = new Color(1, 1, 1, 0);
        }
        // Degrees sum to 3+4+8+2+2+3+4+2+2+2 = 32, so the graph has 16 edges, one per line image.
        lockBase.m_PointNextIndex = Points("125", "0267", "01345689", "24", "23", "026", "1257", "16", "29", "28");
        Scene.Activate(lockBase);
        Image[] t = lockBase.m_Triggers;

        Scene.Tap(lockBase, 0, 1, 0, 3);
        Scene.Frames(2);
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, 16).Where(i => lockBase.m_Images[i].color.a == 1));
        Assert.Equal(Color.white, t[0].color);
        Assert.Equal(Color.grey, t[1].color);
        lockBase.LockReset();
        Assert.All(lockBase.m_Images, line => Assert.Equal(0f, line.color.a));
        Assert.All(t, point => Assert.Equal(Color.white, point.color));
        // This trail covers 15 edges once each; the tap on 5 draws 0-5, the sixteenth, and only
        // then does the lock open.
        Scene.Tap(lockBase, 0, 1, 7, 6, 1, 2, 3, 4, 2, 9, 8, 2, 6, 5, 2, 0);
        Assert.False(Scene.IsOpen(lockBase));
        Scene.Tap(lockBase, 5);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickCelestialGlobe_StepsBothRingsWithinSixAndOpensOnTheKey()
    {
        LockClickCelestialGlobe lockBase = Scene.Inactive<LockClickCelestialGlobe>(4);
        (lockBase.Virectal, lockBase.Horizontal) = (Scene.Many<Image>(1)[0].transform, Scene.Many<Image>(1)[0].transform);
        lockBase.m_TrueKey = new[] { 2, -1 };
        Scene.Activate(lockBase);

        // Eight taps on trigger 1 stop at -6 steps of 75 (-450); eight on trigger 0 then climb to
        // +2 (150), TrueKey's first value.
        Scene.Tap(lockBase, Enumerable.Repeat(1, 8).ToArray());
        Scene.Frames(6);
        Assert.Equal(-450f, lockBase.Virectal.localPosition.y);
        Scene.Tap(lockBase, Enumerable.Repeat(0, 8).ToArray());
        Scene.Frames(6);
        Assert.Equal(150f, lockBase.Virectal.localPosition.y);
        Assert.False(Scene.IsOpen(lockBase));
        // One tap on trigger 3 moves the horizontal ring one step of -81, matching TrueKey's -1.
        Scene.Tap(lockBase, 3);
        Scene.Frames(6);
        Assert.Equal(-81f, lockBase.Horizontal.localPosition.x);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickUpBook_PullsChainedBooksAndDropsAllOnABrokenChain()
    {
        LockClickUpBook lockBase = Scene.Inactive<LockClickUpBook>(11);
        lockBase.m_Key = "175";
        Scene.Activate(lockBase);
        Image[] t = lockBase.m_Triggers;

        // "84" does not begin with the last digit of "15".
        Scene.Tap(lockBase, 1, 3);
        // A wrong pair makes every book untappable while they drop; after six frames all are back
        // at -140 and tappable.
        Assert.All(t, book => Assert.False(book.raycastTarget));
        Scene.Frames(6);
        Assert.All(t, book => Assert.True(book.raycastTarget && book.transform.localPosition.y == -140f));
        // Book 7, chained after book 1 as in the key 175, rises to -80 and takes no more taps.
        Scene.Tap(lockBase, 1, 7);
        Scene.Frames(6);
        Assert.Equal(-80f, t[7].transform.localPosition.y);
        Assert.False(t[7].raycastTarget || Scene.IsOpen(lockBase));
        // Tapping 5 completes 175 and opens the lock.
        Scene.Tap(lockBase, 5);
        Assert.True(Scene.IsOpen(lockBase));
    }
}
