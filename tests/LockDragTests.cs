/*
 * Drag locks: pieces dragged through the pointer handlers open them in the right places only.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The drag tests move pieces with Scene.Drag, given a start point and an offset, and read
/// positions back as anchoredPosition through At. The tests place grid cell (x, y) at (size x,
/// -size y), so rows go down.
/// </summary>
public class LockDragTests : SceneTest
{
    static void MainCamera()
    {
        // Camera.main finds an enabled camera by the "MainCamera" tag; the Hanoi, Hua Rong Dao and
        // rocker tests make one before their lock.
        Scene.Make("camera", null, true, typeof(Camera), typeof(Canvas)).tag = "MainCamera";
    }

    static void DropAt(Component part, float x, float y)
    {
        // The drag starts at the part's world position with an offset of the target minus that
        // position, so it ends on (x, y). A part at (0, 20) dropped at (400, 0) is dragged by
        // (400, -20).
        Vector2 from = part.transform.position;
        Scene.Drag(part, from, new Vector2(x, y) - from);
    }

    static Vector2 At(Component part)
    {
        // The cast throws InvalidCastException when the transform is not a RectTransform.
        return ((RectTransform)part.transform).anchoredPosition;
    }

    [Fact]
    public void LockHanoiTowerBase_OpensWhenTheDisksStandInOrderOnTheLastColumn()
    {
        MainCamera();
        // The three columns stand 200 apart, each 100 wide and 200 high; only column 2 has a
        // non-empty key, disk 0 then disk 1.
        LockHanoiTowerBase hanoi = Scene.Inactive<LockHanoiTowerBase>();
        RectTransform[] cols = new RectTransform[3];
        hanoi.m_Infos = new LockHaoiTowerInfo[3];
        for (int i = 0; i < 3; i++)
        {
            cols[i] = (RectTransform)Scene.Make("col" + i, hanoi.transform).transform;
            cols[i].localPosition = new Vector3(200 * i, 0, 0);
            cols[i].sizeDelta = new Vector2(100, 200);
            hanoi.m_Infos[i] = new LockHaoiTowerInfo { m_VerticalLayout = cols[i], m_Key = i == 2 ? new[] { 0, 1 } : new int[0], m_MyKey = new List<HanoiTowerPart>() };
        }
        // Both disks start on column 0, as its children and in its m_MyKey, with disk 1 (small) 20
        // above disk 0 (big).
        hanoi.m_Parts = new HanoiTowerPart[2];
        for (int i = 0; i < 2; i++)
        {
            HanoiTowerPart part = Scene.Make("disk" + i, cols[0], true, typeof(Image), typeof(LayoutElement), typeof(HanoiTowerPart)).GetComponent<HanoiTowerPart>();
            part.transform.localPosition = new Vector3(0, 20 * i, 0);
            part.m_Key = i;
            part.m_Lock = hanoi;
            hanoi.m_Parts[i] = part;
            hanoi.m_Infos[0].m_MyKey.Add(part);
        }
        HanoiTowerPart big = hanoi.m_Parts[0], small = hanoi.m_Parts[1];
        // Only the top disk takes raycasts at the start.
        big.GetComponent<Image>().raycastTarget = false;
        Scene.Activate(hanoi);

        // Between columns, or above one, a disk is not taken.
        DropAt(small, 100, 0);
        DropAt(small, 400, 300);
        // Both drops leave small on column 0 and big still closed to raycasts.
        Assert.Same(cols[0], small.transform.parent);
        Assert.False(big.GetComponent<Image>().raycastTarget);

        // Moving small off column 0 opens big to raycasts.
        DropAt(small, 400, 0);
        Assert.Same(cols[2], small.transform.parent);
        Assert.True(big.GetComponent<Image>().raycastTarget);
        // Big dropped on small becomes child 0 of column 2 and covers small, which stops taking
        // raycasts; the lock stays closed.
        DropAt(big, 400, 0);
        Assert.Same(big.transform, cols[2].GetChild(0));
        Assert.False(small.GetComponent<Image>().raycastTarget);
        Assert.False(Scene.IsOpen(hanoi));

        // Big goes to column 1 and small back to column 0, so big reaches column 2 first. Small
        // dropped onto it then opens the lock, and once open small no longer takes raycasts.
        DropAt(big, 200, 0);
        DropAt(small, 0, 0);
        DropAt(big, 400, 0);
        Assert.False(Scene.IsOpen(hanoi));
        DropAt(small, 400, 0);
        Assert.True(Scene.IsOpen(hanoi));
        Assert.False(small.GetComponent<Image>().raycastTarget);
    }

    [Fact]
    public void LockKlotskiBase_SlidesBlocksByWholeFreeCellsAndOpensWhenAllAreOnTarget()
    {
        LockKlotskiBase klotski = Scene.Inactive<LockKlotskiBase>(3);
        // The grid is 4 by 2 with 100-unit cells. The bar (type 0, two cells wide) holds cells 0
        // and 1 of row 0 and the post (type 1) holds cell 2. A type 2 single cell sits on (3, 1),
        // already on its target.
        klotski.m_SizeX = 4;
        klotski.m_SizeY = 2;
        klotski.m_GridSize = 100;
        LockKlotskiDragItem[] items = new LockKlotskiDragItem[3];
        for (int i = 0; i < 2; i++)
        {
            items[i] = klotski.m_Triggers[i].gameObject.AddComponent<LockKlotskiDragItem>();
            items[i].m_MoveType = i;
            items[i].m_SizeX = 2 - i;
            items[i].m_SizeY = 1;
            items[i].m_PosX = 2 * i;
            klotski.m_Triggers[i].rectTransform.anchoredPosition = new Vector2(200 * i, 0);
            // The bar's target is (200, 0) and the post's is (200, -100), one row below its start.
            items[i].m_TargetPos = new Vector2(200, -100 * i);
        }
        items[2] = klotski.m_Triggers[2].gameObject.AddComponent<LockKlotskiDragItem>();
        (items[2].m_MoveType, items[2].m_SizeX, items[2].m_SizeY, items[2].m_PosX, items[2].m_PosY) = (2, 1, 1, 3, 1);
        klotski.m_Triggers[2].rectTransform.anchoredPosition = items[2].m_TargetPos = new Vector2(300, -100);
        LockKlotskiDragItem bar = items[0], post = items[1];
        Scene.Activate(klotski);

        // A piece that moves both ways, dropped off both axes, goes back to its start.
        Scene.Drag(items[2], Vector2.zero, new Vector2(-40, 40));
        Assert.Equal(new Vector2(300, -100), At(items[2]));

        // The bar is blocked by the post, the post only slides up and down, a short drag goes back.
        Scene.Drag(bar, Vector2.zero, new Vector2(150, 0));
        Scene.Drag(post, Vector2.zero, new Vector2(80, 0));
        Assert.Equal(Vector2.zero, At(bar));
        Assert.Equal(new Vector2(200, 0), At(post));
        // A 40-unit drag down is enough to slide the post one cell to (200, -100), freeing cell 2.
        Scene.Drag(post, Vector2.zero, new Vector2(0, -40));
        Assert.Equal(new Vector2(200, -100), At(post));
        // An 8-unit drag is too short, and the bar goes back to (0, 0).
        Scene.Drag(bar, Vector2.zero, new Vector2(8, 0));
        Assert.Equal(Vector2.zero, At(bar));
        Assert.False(Scene.IsOpen(klotski));

        // 130 to the right moves the bar two cells to (200, 0), onto cells 2 and 3. With all three
        // pieces on target the lock opens.
        Scene.Drag(bar, Vector2.zero, new Vector2(130, 0));
        Assert.Equal(new Vector2(200, 0), At(bar));
        Assert.True(Scene.IsOpen(klotski));

        // A 2x2 piece holds all four of its cells: no piece enters them, and a piece beside its
        // lower row or below its right column stops it. Once it moves, its old cells are free.
        LockKlotskiBase square = Scene.Inactive<LockKlotskiBase>(3);
        (square.m_SizeX, square.m_SizeY, square.m_GridSize) = (3, 3, 100);
        // Each entry holds x, y and size: a 2x2 block on cells (0..1, 0..1), and single cells at
        // (2, 1) and (1, 2).
        int[][] pieces = { new[] { 0, 0, 2 }, new[] { 2, 1, 1 }, new[] { 1, 2, 1 } };
        LockKlotskiDragItem[] blocks = new LockKlotskiDragItem[3];
        for (int i = 0; i < 3; i++)
        {
            blocks[i] = square.m_Triggers[i].gameObject.AddComponent<LockKlotskiDragItem>();
            (blocks[i].m_MoveType, blocks[i].m_PosX, blocks[i].m_PosY) = (2, pieces[i][0], pieces[i][1]);
            blocks[i].m_SizeX = blocks[i].m_SizeY = pieces[i][2];
            square.m_Triggers[i].rectTransform.anchoredPosition = new Vector2(100 * pieces[i][0], -100 * pieces[i][1]);
        }
        Scene.Activate(square);
        // Moving left, block 1 would enter cell (1, 1) of block 0. Block 0 moving right needs (2,
        // 1), held by block 1, and moving down needs (1, 2), held by block 2.
        Scene.Drag(blocks[1], Vector2.zero, new Vector2(-100, 0));
        Scene.Drag(blocks[0], Vector2.zero, new Vector2(100, 0));
        Scene.Drag(blocks[0], Vector2.zero, new Vector2(0, -100));
        Assert.Equal(new Vector2(200, -100), At(blocks[1]));
        Assert.Equal(Vector2.zero, At(blocks[0]));
        // Block 2 moves to (2, 2), so block 0 can go down to rows 1 and 2. Block 1 then goes up to
        // (2, 0) and left into (1, 0), one of block 0's old cells.
        Scene.Drag(blocks[2], Vector2.zero, new Vector2(100, 0));
        Scene.Drag(blocks[0], Vector2.zero, new Vector2(0, -100));
        Scene.Drag(blocks[1], Vector2.zero, new Vector2(0, 100));
        Scene.Drag(blocks[1], Vector2.zero, new Vector2(-100, 0));
        Assert.Equal(new Vector2(0, -100), At(blocks[0]));
        Assert.Equal(new Vector2(100, 0), At(blocks[1]));
    }

    static LockClickLinkage Linkage()
    {
        // The chain runs along row 0 from (0, 0) to (4, 0), down column 4 to (4, 2), then left to
        // (2, 2), where item 8 stands.
        int[] xs = { 0, 1, 2, 3, 4, 4, 4, 3, 2 }, ys = { 0, 0, 0, 0, 0, 1, 2, 2, 2 };
        LockClickLinkage linkage = Scene.Inactive<LockClickLinkage>(9);
        linkage.m_SizeX = 5;
        linkage.m_SizeY = 3;
        linkage.m_GridSize = 100;
        // The arrays give cells in pairs (x, y). The detour below leaves item 7 on (1, 1), one of
        // these cells, and the lock stays closed.
        linkage.m_CheckBoardX = new[] { 0, 0, 1, 3, 0, 1, 0 };
        linkage.m_CheckBoardY = new[] { 0, 1, 1, 1, 2, 2, 0 };
        for (int i = 0; i < 9; i++)
        {
            LockLinkageItem item = linkage.m_Triggers[i].gameObject.AddComponent<LockLinkageItem>();
            item.m_PosX = xs[i];
            item.m_PosY = ys[i];
            // Item 0 alone gets type 1.
            item.m_Type = i == 0 ? 1 : 2;
            linkage.m_Triggers[i].rectTransform.anchoredPosition = new Vector2(100 * xs[i], -100 * ys[i]);
        }
        return Scene.Activate(linkage);
    }

    [Fact]
    public void LockClickLinkage_ChainFollowsTheHeadAndOpensWhenItClearsTheCells()
    {
        // A chain of nine: item 8 is the head, each item takes the cell of the one before it.
        LockClickLinkage detour = Linkage();
        LockLinkageItem head = detour.m_Triggers[8].GetComponent<LockLinkageItem>();
        // Left, up and right move the head from (2, 2) through (1, 2) and (1, 1) to (2, 1), and
        // item 7 follows into (1, 1).
        Scene.Drag(head, Vector2.zero, new Vector2(-100, 0));
        Scene.Drag(head, Vector2.zero, new Vector2(0, 100));
        Scene.Drag(head, Vector2.zero, new Vector2(100, 0));
        Assert.Equal(new Vector2(200, -100), At(head));
        Assert.Equal(new Vector2(100, -100), At(detour.m_Triggers[7]));
        Assert.False(Scene.IsOpen(detour));

        LockClickLinkage linkage = Linkage();
        head = linkage.m_Triggers[8].GetComponent<LockLinkageItem>();
        // Right is item 7's cell and down leaves the three-row grid, so neither moves the head,
        // and the diagonal drag does not move it either.
        Scene.Drag(head, Vector2.zero, new Vector2(100, 0));
        Scene.Drag(head, Vector2.zero, new Vector2(0, -100));
        Scene.Drag(head, Vector2.zero, new Vector2(-40, 40));
        Assert.Equal(new Vector2(200, -200), At(head));
        Assert.False(Scene.IsOpen(linkage));

        // Up 40 moves the head to (2, 1); item 7 takes (2, 2) and item 0 moves from (0, 0) to (1,
        // 0).
        Scene.Drag(head, Vector2.zero, new Vector2(0, 40));
        Assert.Equal(new Vector2(200, -100), At(head));
        Assert.Equal(new Vector2(200, -200), At(linkage.m_Triggers[7]));
        Assert.Equal(new Vector2(100, 0), At(linkage.m_Triggers[0]));
        Assert.True(Scene.IsOpen(linkage));

        // Item 0, the tail, pulls the chain back: each item takes the cell of the one before it.
        LockClickLinkage pulled = Linkage();
        LockLinkageItem tail = pulled.m_Triggers[0].GetComponent<LockLinkageItem>();
        head = pulled.m_Triggers[8].GetComponent<LockLinkageItem>();
        // Traced: the tail drops to (0, 1), and the head goes left twice to (1, 2). The tail back
        // on (0, 0) pulls the head to (2, 2). Moving the head up to (2, 1) then leaves the same
        // cells as above, with item 0 on (1, 0), and the lock opens.
        Scene.Drag(tail, Vector2.zero, new Vector2(0, -40));
        Scene.Drag(head, Vector2.zero, new Vector2(-40, 0));
        Scene.Drag(head, Vector2.zero, new Vector2(-40, 0));
        Scene.Drag(tail, Vector2.zero, new Vector2(-40, 0));
        Scene.Drag(head, Vector2.zero, new Vector2(0, 40));
        Assert.True(Scene.IsOpen(pulled));
    }

    [Fact]
    public void LockJigsawBase_OpensWhenEveryPieceIsWithinToleranceOfItsTarget()
    {
        LockJigsawBase jigsaw = Scene.Inactive<LockJigsawBase>(7);
        // Pieces start at x 0 and target x 50 in their own rows. With m_Tolerance 6, a piece 5 off
        // its target counts and one 20 off does not.
        jigsaw.m_Tolerance = 6;
        LockJigsawDragItem[] pieces = new LockJigsawDragItem[7];
        for (int i = 0; i < 7; i++)
        {
            pieces[i] = jigsaw.m_Triggers[i].gameObject.AddComponent<LockJigsawDragItem>();
            pieces[i].m_TargetPos = new Vector2(50, 10 * i);
            jigsaw.m_Triggers[i].rectTransform.anchoredPosition = new Vector2(0, 10 * i);
        }
        Scene.Activate(jigsaw);
        // One frame runs after activation, before the first drag.
        Scene.Frames(1);

        // A piece follows the pointer at 1/1.4 of its speed and stops at m_MaxPos.
        Scene.Drag(pieces[0], Vector2.zero, new Vector2(700, 0));
        // 700 / 1.4 = 500 would pass the stop, so the piece stops at x 265. It also becomes the
        // last child, drawn over the others.
        Assert.Equal(265f, At(pieces[0]).x, 3);
        Assert.Same(pieces[0].transform, jigsaw.transform.GetChild(6));
        // -301 / 1.4 = -215 puts piece 0 on 50. 63 / 1.4 = 45 leaves pieces 1 to 5 at x 45, 5 off,
        // and 42 / 1.4 = 30 leaves piece 6 20 off, so the lock stays closed.
        Scene.Drag(pieces[0], Vector2.zero, new Vector2(-301, 0));
        for (int i = 1; i < 6; i++)
        {
            Scene.Drag(pieces[i], Vector2.zero, new Vector2(63, 0));
        }
        Scene.Drag(pieces[6], Vector2.zero, new Vector2(42, 0));
        Assert.False(Scene.IsOpen(jigsaw));
        // Piece 0 goes to 70 (28 / 1.4 = 20) while piece 6 reaches 45, so one piece is still too
        // far.
        Scene.Drag(pieces[0], Vector2.zero, new Vector2(28, 0));
        Scene.Drag(pieces[6], Vector2.zero, new Vector2(21, 0));
        Assert.False(Scene.IsOpen(jigsaw));

        // Piece 0 back on 50 opens the lock, and piece 6, left at 45, now stands on its target
        // (50, 60).
        Scene.Drag(pieces[0], Vector2.zero, new Vector2(-28, 0));
        Assert.True(Scene.IsOpen(jigsaw));
        Assert.Equal(new Vector2(50, 60), At(pieces[6]));
    }

    [Fact]
    public void LockHuaRongDaoGame_OpensWhenCaoCaoSlidesOutAtTheBottomLeft()
    {
        MainCamera();
        LockHuaRongDaoGame game = Scene.Inactive<LockHuaRongDaoGame>();
        game.skipButton = Scene.Make("skip");
        // Ten pieces sit on 48-unit cells, given as type, x and y; piece 0 is m_CaoCaoHero and
        // starts on cell (2, 3).
        int[] types = { 1, 3, 0, 2, 0, 3, 0, 3, 3, 0 }, xs = { 2, 0, 1, 1, 0, 1, 2, 0, 0, 3 }, ys = { 3, 0, 1, 0, 3, 4, 1, 1, 2, 1 };
        HeroChess[] heroes = new HeroChess[10];
        for (int i = 0; i < 10; i++)
        {
            heroes[i] = Scene.Make("hero" + i, game.transform, true, typeof(Image), typeof(HeroChess)).GetComponent<HeroChess>();
            ((RectTransform)heroes[i].transform).anchoredPosition = new Vector2(48 * xs[i], -48 * ys[i]);
            heroes[i].m_Type = types[i];
            heroes[i].m_NowPosX = xs[i];
            heroes[i].m_NowPosY = ys[i];
            heroes[i].m_BagPop = game;
        }
        game.m_CaoCaoHero = heroes[0];
        Scene.Activate(game);

        // Piece 1 moving right is blocked by piece 3 on (1, 0), and a 3-unit drag of piece 3 is
        // too short to move it.
        Scene.Drag(heroes[1], Vector2.zero, new Vector2(48, 0));
        Scene.Drag(heroes[3], Vector2.zero, new Vector2(3, 0));
        Assert.Equal(Vector2.zero, At(heroes[1]));
        Assert.Equal(new Vector2(48, 0), At(heroes[3]));
        // The string holds pairs of piece index and direction, so "3R" drags piece 3 by (48, 0).
        // Vector2.up drags toward the row above.
        string moves = "3R2U5U5U0L9D9D6R5R5U8R7D8R7R4U4U0L";
        for (int i = 0; i < moves.Length; i += 2)
        {
            Assert.False(Scene.IsOpen(game));
            // moves[i] - '0' turns the digit into a piece index from 0 to 9.
            Vector2 step = new[] { Vector2.left, Vector2.right, Vector2.up, Vector2.down }["LRUD".IndexOf(moves[i + 1])];
            Scene.Drag(heroes[moves[i] - '0'], Vector2.zero, step * 48);
        }
        // Cao Cao ends on cell (0, 3), the lock opens, and skipButton is hidden.
        Assert.Equal(new Vector2(0, -144), At(heroes[0]));
        Assert.True(Scene.IsOpen(game));
        Assert.False(game.skipButton.activeSelf);
    }

    [Fact]
    public void LockRocker_OpensOnTheKeyOfMovesAndSpringsBackOnAWrongOne()
    {
        MainCamera();
        LockRocker rocker = Scene.Inactive<LockRocker>();
        rocker.m_Rocker = Scene.Make("rocker", rocker.transform, true, typeof(Image), typeof(LockRockerPart)).GetComponent<LockRockerPart>();
        rocker.m_Rocker.m_Lock = rocker;
        rocker.m_Rocker.m_ColCount = 4;
        // From cell (1, 1), "4" is column 0 of row 1, a push left: 0 + 1 * 4. "8" is column 0 of
        // row 2, a push down: 0 + 2 * 4.
        rocker.m_Key = "48";
        Scene.Activate(rocker);
        LockRockerPart stick = rocker.m_Rocker;
        Image image = stick.GetComponent<Image>();

        // Key = column + row * 4 (the column count) of the cell the stick is pushed to, from (1, 1).
        Scene.Drag(stick, Vector2.zero, new Vector2(10, 0));
        Assert.False(image.raycastTarget);
        Scene.Frames(2);
        Assert.Equal(Vector2.zero, At(stick));
        Assert.True(image.raycastTarget);
        // 60 to the right puts the stick on column 2, at (100, 0), entry 2 + 1 * 4 = 6. The push
        // up after it sends the stick home with m_NowColIndex 1 and the lock closed.
        Scene.Drag(stick, Vector2.zero, new Vector2(60, 0));
        Scene.Frames(3);
        Assert.Equal(new Vector2(100, 0), At(stick));
        Scene.Drag(stick, Vector2.zero, new Vector2(0, 60));
        Scene.Frames(3);
        Assert.Equal(Vector2.zero, At(stick));
        Assert.Equal(1, stick.m_NowColIndex);
        Assert.False(Scene.IsOpen(rocker));

        // The stick is back in the middle cell, free to go left and down.
        Scene.Drag(stick, Vector2.zero, new Vector2(-60, 0));
        Scene.Frames(3);
        Scene.Drag(stick, Vector2.zero, new Vector2(0, -60));
        // The lock opens on the push down, before the frames run; the stick ends at (-100, -100)
        // and no longer takes raycasts.
        Assert.True(Scene.IsOpen(rocker));
        Scene.Frames(3);
        Assert.Equal(new Vector2(-100, -100), At(stick));
        Assert.False(image.raycastTarget);
    }

    [Fact]
    public void LockRockerBase_TakesPushesAfterBeginAndOpensOnTheKey()
    {
        MainCamera();
        LockRockerBase rocker = Scene.Inactive<LockRockerBase>(1);
        Image trigger = rocker.m_Triggers[0];
        // The trigger starts without raycasts, and the begin tap turns them on.
        trigger.raycastTarget = false;
        rocker.m_Rocker = trigger.gameObject.AddComponent<RockerPart>();
        rocker.m_Rocker.m_Lock = rocker;
        rocker.m_Key = "17";
        rocker.beginGame = Scene.Make("beginGame", rocker.transform, true, typeof(Image)).GetComponent<Image>();
        rocker.beginBtn = Scene.Trigger(rocker.transform, "beginBtn");
        rocker.beginBtn.GetComponent<Button>().onClick.AddListener(rocker.RockBegin);
        rocker.beginGame.InVisiable();
        Scene.Activate(rocker);
        RockerPart stick = rocker.m_Rocker;

        // The begin tap turns on trigger raycasts, disables beginBtn and shows beginGame at alpha
        // 1.
        Scene.Tap(rocker.beginBtn);
        Assert.True(trigger.raycastTarget);
        Assert.False(rocker.beginBtn.enabled);
        Assert.Equal(1f, rocker.beginGame.color.a);

        // The stick springs back to the middle after each push; key 5 is right, 3 left, 1 up, 7 down.
        // Dragged back left before it springs home, the stick stops in the middle column.
        Scene.Drag(stick, Vector2.zero, new Vector2(60, 0));
        Scene.Drag(stick, Vector2.zero, new Vector2(-160, 0));
        Assert.Equal(Vector2.zero, At(stick));
        Assert.False(trigger.raycastTarget);
        Assert.True(rocker.beginBtn.enabled);
        Assert.Equal(0f, rocker.beginGame.color.a);
        Assert.False(Scene.IsOpen(rocker));
        // Three frames run before beginning again.
        Scene.Frames(3);

        Scene.Tap(rocker.beginBtn);
        // Up enters "1" and the stick is home three frames later. Down enters "7", completing
        // "17", and the lock opens with raycasts off.
        Scene.Drag(stick, Vector2.zero, new Vector2(0, 60));
        Scene.Frames(3);
        Assert.Equal(Vector2.zero, At(stick));
        Scene.Drag(stick, Vector2.zero, new Vector2(0, -60));
        Assert.True(Scene.IsOpen(rocker));
        Assert.False(trigger.raycastTarget);
    }
}
