/*
 * Grid and laser locks, and the maze exit: played by taps, drags and collisions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test sets a lock's fields between Scene.Inactive and Scene.Activate. It then plays the
/// lock through Scene taps, drags, collision messages and frame steps, and checks its fields, what
/// it shows, and Scene.IsOpen.
/// </summary>
public class LockGridTests : SceneTest
{
    [Fact]
    public void LockLaser_OpensWhenEveryMirrorIsTurnedToTheKey()
    {
        // Eight matches the eight entries of m_Key and m_TrueKey and the tap indices 0 to 7 used
        // below. m_Trigger02 and m_Trigger22 are GameObjects switched by activeSelf, while the
        // other arrays are Images switched by enabled or by alpha.
        LockLaser lockBase = Scene.Inactive<LockLaser>(8);
        lockBase.m_Trigger00 = Scene.Many<Image>(2);
        lockBase.m_Trigger00Line = Scene.Many<Image>(4);
        lockBase.m_Trigger01 = Scene.Many<Image>(4);
        lockBase.m_Trigger01Line = Scene.Many<Image>(5);
        lockBase.m_Trigger02 = Scene.Objects(2);
        lockBase.m_Trigger10 = Scene.Many<Image>(3);
        lockBase.m_Trigger10Line = Scene.Many<Image>(8);
        lockBase.m_Trigger20 = Scene.Many<Image>(2);
        lockBase.m_Trigger20Line = Scene.Many<Image>(4);
        lockBase.m_Trigger21 = Scene.Many<Image>(4);
        lockBase.m_Trigger21Line = Scene.Many<Image>(5);
        lockBase.m_Trigger22 = Scene.Objects(2);
        lockBase.Light = Scene.Many<Image>(4);
        lockBase.m_Key = new int[8];
        // m_Key starts at all zeros, so against this m_TrueKey only entries 0, 1, 3, 4, 5 and 7
        // need turning.
        lockBase.m_TrueKey = new[] { 1, 1, 0, 1, 3, 1, 0, 1 };
        Scene.Activate(lockBase);
        // Before any tap, from the zero key, light 0 is on, light 2 is off, and m_Trigger02 shows
        // its first object.
        Assert.True(lockBase.Light[0].enabled && !lockBase.Light[2].enabled);
        Assert.True(lockBase.m_Trigger02[0].activeSelf && !lockBase.m_Trigger02[1].activeSelf);

        // Taps per mirror here: 0 and 4 three times each; 1, 3, 5, 6 and 7 once each; 2 never. The
        // test expects mirror 0's three taps to sit on key 1 and mirror 4's three on key 3, while
        // mirror 6 ends on 1 where the key wants 0.
        Scene.Tap(lockBase, 6, 0, 0, 0, 1, 3, 4, 4, 4, 5, 7);
        // Both beams reach their lights, but mirror 6 is off the key.
        Assert.True(lockBase.Light[2].enabled && lockBase.Light[3].enabled);
        Assert.False(lockBase.Light[0].enabled || lockBase.Light[1].enabled);
        Assert.Equal(1f, lockBase.m_Trigger00Line[0].color.a);
        Assert.Equal(0f, lockBase.m_Trigger00Line[2].color.a);
        // The taps also change which image or object of a mirror shows: m_Trigger10 ends on image
        // 1, and m_Trigger02 on its second object.
        Assert.True(lockBase.m_Trigger10[1].enabled && !lockBase.m_Trigger10[0].enabled);
        Assert.True(lockBase.m_Trigger02[1].activeSelf && lockBase.m_Trigger22[0].activeSelf);
        Assert.False(Scene.IsOpen(lockBase));

        // These two taps make three on mirror 6, and the lock stays shut.
        Scene.Tap(lockBase, 6, 6);
        Assert.False(Scene.IsOpen(lockBase));
        // This fourth tap on mirror 6 opens the lock, so four taps bring that mirror back to the 0
        // its key entry wants.
        Scene.Tap(lockBase, 6);
        Assert.True(Scene.IsOpen(lockBase));
        // Once open, no trigger takes raycasts, so further taps reach none of the mirrors.
        Assert.All(lockBase.m_Triggers, trigger => Assert.False(trigger.raycastTarget));
    }

    [Fact]
    public void LockLaserIntersect_DragsPiecesWithinTheirBoundsAndOpenPlacesThem()
    {
        LockLaserIntersect lockBase = Scene.Inactive<LockLaserIntersect>(5);
        // Each item is added to its trigger's own GameObject, so items[i] and m_Triggers[i] share
        // one RectTransform.
        LockIntersectItem[] items = lockBase.m_Triggers.Select(t => t.gameObject.AddComponent<LockIntersectItem>()).ToArray();
        for (int i = 0; i < items.Length; i++)
        {
            // Targets are (10i, −10i): piece 2 aims at (20, −20) and piece 4 at (40, −40).
            items[i].m_TargetPos = new Vector2(i * 10, -i * 10);
        }
        Scene.Activate(lockBase);
        Time.Frame(0.1f);

        // A drag of (14, −28) from the origin leaves piece 2 at (10, −20), not at the raw end
        // point.
        Scene.Drag(items[2], Vector2.zero, new Vector2(14, -28));
        Assert.Equal(new Vector2(10, -20), lockBase.m_Triggers[2].rectTransform.anchoredPosition);
        // The dragged piece is reordered to child index 4 under the lock, which puts it after
        // lower siblings in Unity's UI draw order.
        Assert.Same(items[2].transform, lockBase.transform.GetChild(4));
        // A drag far past the board stops at (230, −210), so the piece is held inside its bounds;
        // left off target, it keeps the lock shut.
        Scene.Drag(items[2], Vector2.zero, new Vector2(1400, -1400));
        Assert.Equal(new Vector2(230, -210), lockBase.m_Triggers[2].rectTransform.anchoredPosition);
        Assert.False(Scene.IsOpen(lockBase));

        // Called directly, LockOpen opens the lock and places every piece on its m_TargetPos;
        // piece 2 goes from (230, −210) back to (20, −20).
        lockBase.LockOpen();
        Assert.True(Scene.IsOpen(lockBase));
        Assert.All(items, item => Assert.Equal(item.m_TargetPos, item.GetComponent<Image>().rectTransform.anchoredPosition));
        Assert.All(lockBase.m_Triggers, trigger => Assert.False(trigger.raycastTarget));
    }

    [Fact]
    public void LockLianLianKan_ClearsMatchingPairsAndOpensWhenAllAreGone()
    {
        // Forty tiles share five sprites. The 20 pairs counted below need each sprite to be on an
        // even number of tiles.
        LockLianLianKan lockBase = Scene.Inactive<LockLianLianKan>(40);
        lockBase.m_LLKSprites = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        Scene.Activate(lockBase);
        Image[] tiles = lockBase.m_Triggers;

        // One tap greys a tile as the selection; a second tap on the same tile turns it white
        // again and drops the selection.
        Scene.Tap(tiles[0]);
        Assert.Equal(Color.grey, tiles[0].color);
        Scene.Tap(tiles[0]);
        Assert.Equal(Color.white, tiles[0].color);
        // other is the first tile whose sprite differs from tile 0's, so the next two taps pick a
        // mismatched pair.
        int other = tiles.ToList().FindIndex(t => t.sprite != tiles[0].sprite);
        // A mismatch clears nothing: tile 0 loses its grey, and the new tile holds the selection.
        Scene.Tap(lockBase, 0, other);
        Assert.Equal(Color.white, tiles[0].color);
        Assert.Equal(Color.grey, tiles[other].color);
        // Tapping the held tile again drops the selection, so each pair below starts with nothing
        // selected.
        Scene.Tap(tiles[other]);

        // Tiles are grouped by sprite and numbered within their group. i / 2 pairs numbers 0 and
        // 1, then 2 and 3, and so on, so each resulting group is two tiles with the same sprite.
        var pairs = tiles.GroupBy(t => t.sprite).SelectMany(g => g.Select((t, i) => (t, i / 2))).GroupBy(p => (p.t.sprite, p.Item2)).ToList();
        Assert.Equal(20, pairs.Count);
        foreach (var pair in pairs)
        {
            Assert.False(Scene.IsOpen(lockBase));
            foreach (var tile in pair)
            {
                Scene.Tap(tile.t);
            }
            // A cleared tile takes no more taps.
            Scene.Frames(2);
            // The tile tapped here is the first of the pair just cleared, and its alpha stays 0.
            Scene.Tap(pair.First().t);
            Assert.Equal(0f, pair.First().t.color.a);
        }
        // The lock opens only after the last of the 20 pairs; before each pair it was still shut.
        Assert.True(Scene.IsOpen(lockBase));
        Scene.Frames(2);
        // Two frames later, every tile is still fully transparent.
        Assert.All(tiles, t => Assert.Equal(0f, t.color.a));
    }

    [Fact]
    public void LockLocksGame_TurnsEachDialUpOrDownAndOpensOnTheKey()
    {
        // Ten triggers work five dials: as the taps below show, trigger 2i turns dial i one way
        // and trigger 2i + 1 turns it the other way.
        LockLocksGame lockBase = Scene.Inactive<LockLocksGame>(10);
        // Each dial is a transform with children c0 to c3, and the assertions read the name of
        // child 0 as the dial's value.
        lockBase.slider = Enumerable.Range(0, 5).Select(i => Scene.Make("slider" + i).transform).ToArray();
        foreach (Transform slider in lockBase.slider)
        {
            for (int i = 0; i < 4; i++)
            {
                Scene.Make("c" + i, slider);
            }
        }
        lockBase.m_key = new int[5];
        lockBase.m_Truekey = new[] { 1, 3, 0, 2, 1 };
        Scene.Activate(lockBase);

        // One tap on 0 brings c1 to the front of dial 0, and one on 3 brings c3 on dial 1. Taps 5
        // then 4 cancel out on dial 2, two taps on 6 bring c2 on dial 3, and 9 turns dial 4 from
        // c0 back to c3.
        Scene.Tap(lockBase, 0, 3, 5, 4, 6, 6, 9);
        // Dials 0 to 3 now match m_Truekey 1, 3, 0, 2, but dial 4 is not yet on its key 1.
        Assert.Equal("c1", lockBase.slider[0].GetChild(0).name);
        Assert.Equal("c3", lockBase.slider[1].GetChild(0).name);
        Assert.Equal("c0", lockBase.slider[2].GetChild(0).name);
        Assert.Equal("c2", lockBase.slider[3].GetChild(0).name);
        Assert.False(Scene.IsOpen(lockBase));
        // One tap on 8 takes dial 4 from c3 to c0, still short of key 1.
        Scene.Tap(lockBase, 8);
        Assert.False(Scene.IsOpen(lockBase));
        // The second tap on 8 reaches c1, and all five dials match.
        Scene.Tap(lockBase, 8);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockChessMoveBase_MovesAPieceToAFreeNeighbourAndOpensOnTheKey()
    {
        // Twelve cells in rows of m_ColCount 4: cell c sits in column c % 4 and row c / 4.
        LockChessMoveBase lockBase = Scene.Inactive<LockChessMoveBase>(12);
        lockBase.m_MoveTrans = new[] { Scene.Make("piece1").GetComponent<RectTransform>(), Scene.Make("piece2").GetComponent<RectTransform>() };
        lockBase.m_ColCount = 4;
        lockBase.m_RegionPos = new Vector2(5, 5);
        lockBase.m_Distance = new Vector2(100, 50);
        // m_MyKey holds piece 1 on cell 0, piece 2 on cell 1, a free 0 on cell 2 and -1 on the
        // other nine. m_Key wants the two pieces one cell further right, with cell 0 free.
        lockBase.m_MyKey = new[] { 1, 2, 0, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        lockBase.m_Key = new[] { 0, 1, 2, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        lockBase.m_lightImage = Scene.Many<Image>(9);
        lockBase.m_lightImage[3].color = new Color(1, 1, 1, 0);
        Scene.Activate(lockBase);
        Assert.Equal(1f, lockBase.m_lightImage[3].color.a);

        // Nothing moves. Cell 0's neighbours are cell 1, holding piece 2, and cell 4, holding -1,
        // and neither is free; the taps on the free cell 2 and the -1 cell 3 move nothing either.
        Scene.Tap(lockBase, 0, 2, 3);
        Assert.Equal(new[] { 1, 2, 0 }, lockBase.m_MyKey.Take(3));
        // Piece 2 moves into the free cell 2, leaving cell 1 free and light 0 faded out.
        Scene.Tap(lockBase, 1);
        Assert.Equal(0f, lockBase.m_lightImage[0].color.a);
        Assert.False(Scene.IsOpen(lockBase));
        // Piece 1 moves into the freed cell 1, and m_MyKey now equals m_Key.
        Scene.Tap(lockBase, 0);
        Scene.Frames(2);
        // m_MoveTrans[k] carries piece k + 1. Its x is m_RegionPos.x plus column × 100: cell 1
        // gives 5 + 100 = 105 and cell 2 gives 5 + 200 = 205, while row 0 keeps y at 5.
        Assert.Equal(new Vector2(105, 5), lockBase.m_MoveTrans[0].anchoredPosition);
        Assert.Equal(new Vector2(205, 5), lockBase.m_MoveTrans[1].anchoredPosition);
        Assert.Equal(1f, lockBase.m_lightImage[0].color.a);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockMozeCirleItem_ReachingTheExitClosesThePartAndShowsTheObjectsLater()
    {
        PartManager part = Scene.Part(Scene.Objects(1)[0]);
        // The ball is made inactive under the part's first object and runs only from
        // Scene.Activate. m_ObjectAppear starts inactive.
        LockMozeCirleItem ball = Scene.Make("ball", part.m_Parts[0].transform, false).AddComponent<LockMozeCirleItem>();
        ball.m_Part = part;
        ball.m_ObjectAppear = new[] { Scene.Make("appear", null, false) };
        ball.m_ObjectDisappear = Scene.Objects(1);
        Scene.Activate(ball);
        GameObject wall = Scene.Make("wall");
        GameObject exit = Scene.Make("exit");
        // Only the tag sets the exit apart from the wall.
        exit.tag = "ColiderExit";

        // SendMessage calls the ball's OnCollisionEnter2D by name, with a Collision2D whose
        // transform is the wall's.
        ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { transform = wall.transform });
        // A full second after hitting a plain wall, the part, its view and both objects are all as
        // they were.
        Time.Frame(1f);
        Assert.True(part.m_Parts[0].activeSelf && part.m_PartView.gameObject.activeSelf);
        Assert.True(ball.m_ObjectDisappear[0].activeSelf);
        Assert.False(ball.m_ObjectAppear[0].activeSelf);

        // Hitting the exit shuts the part's object and its view and hides m_ObjectDisappear at
        // once.
        ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { transform = exit.transform });
        Assert.False(part.m_Parts[0].activeSelf || part.m_PartView.gameObject.activeSelf);
        Assert.False(ball.m_ObjectDisappear[0].activeSelf);
        // m_ObjectAppear shows only after a delay: it is still hidden at 0.2 s and shown by 0.4 s.
        Time.Frame(0.2f);
        Assert.False(ball.m_ObjectAppear[0].activeSelf);
        Time.Frame(0.2f);
        Assert.True(ball.m_ObjectAppear[0].activeSelf);
    }
}
