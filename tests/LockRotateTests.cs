/*
 * Rotating locks: each tap turns a wheel or dial a step; the right angles open them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LockRotateTests : SceneTest
{
    /// <summary>
    /// Normalises an angle into 0 to 360 whatever its sign: −60 gives (−60 + 360) % 360 = 300, and
    /// 420 gives (60 + 360) % 360 = 60.
    /// </summary>
    static float Z(Component c) => (c.transform.localEulerAngles.z % 360 + 360) % 360;

    /// <summary>
    /// The cast throws unless the made object's transform is a RectTransform.
    /// </summary>
    static RectTransform Rect(string name) => (RectTransform)Scene.Make(name).transform;

    static Image Img(string name) => Scene.Make(name, null, true, typeof(Image)).GetComponent<Image>();

    /// <summary>
    /// Runs two frames after each tap, before the next tap or check.
    /// </summary>
    static void Turn(LockBase lockBase, params int[] indices)
    {
        foreach (int index in indices)
        {
            Scene.Tap(lockBase, index);
            Scene.Frames(2);
        }
    }

    /// <summary>
    /// Two triggers. Key "011" asks for a turn on trigger 0 and then two on trigger 1, each of
    /// m_Power 30 degrees.
    /// </summary>
    static LockRotateSafe Safe(bool isAuto)
    {
        LockRotateSafe safe = Scene.Inactive<LockRotateSafe>(2);
        safe.m_Trans = Rect("dial");
        safe.m_Key = "011";
        safe.m_Power = 30;
        safe.isAuto = isAuto;
        return Scene.Activate(safe);
    }

    [Fact]
    public void LockRotateSafe_OpensOnTheTurnsOfTheKeyAndSpinsHomeOnWrongOnes()
    {
        LockRotateSafe safe = Safe(true);
        // Two turns on trigger 1 take the dial back 60 degrees, to 300.
        Turn(safe, 1, 1);
        Assert.Equal(300f, Z(safe.m_Trans));
        Assert.False(Scene.IsOpen(safe));
        // Wrong turns are judged once the turns, both ways taken, make three: the third spins the dial home.
        Scene.Tap(safe, 0);
        // While the dial spins home, trigger 0 takes no raycasts. After twelve frames the dial is
        // back at 0 and trigger 1 takes taps again.
        Assert.False(safe.m_Triggers[0].raycastTarget);
        Scene.Frames(12);
        Assert.Equal(0f, Z(safe.m_Trans));
        Assert.True(safe.m_Triggers[1].raycastTarget);
        // The right three turns open the auto safe with no further call.
        Turn(safe, 0, 1, 1);
        Assert.True(Scene.IsOpen(safe));

        LockRotateSafe manual = Safe(false);
        Turn(manual, 0, 1);
        // IsManual after two of the key's three turns leaves the safe shut; after the third turn
        // it opens.
        manual.IsManual();
        Assert.False(Scene.IsOpen(manual));
        Turn(manual, 1);
        Assert.False(Scene.IsOpen(manual));
        manual.IsManual();
        Assert.True(Scene.IsOpen(manual));

        // A turn more than the key is wrong: the dial spins home and takes the key again.
        LockRotateSafe tooMany = Safe(false);
        Turn(tooMany, 0, 1, 1, 0);
        Scene.Frames(12);
        Assert.Equal(0f, Z(tooMany.m_Trans));
        Turn(tooMany, 0, 1, 1);
        tooMany.IsManual();
        Assert.True(Scene.IsOpen(tooMany));
    }

    [Fact]
    public void LockRotate_TurnsEachWheelAStepAndOpensWhenAllShowTheKey()
    {
        // Two wheels of m_MaxKey 4 positions; each tap is one step of 360 / 4 = 90 degrees back.
        LockRotate lockRotate = Scene.Inactive<LockRotate>(2);
        lockRotate.m_MaxKey = 4;
        lockRotate.m_Key = new[] { 1, 3 };
        Scene.Activate(lockRotate);
        // Five taps wrap wheel 0 to 5 % 4 = 1, one step back at 270. Wheel 1 gets two taps, short
        // of its key 3.
        Turn(lockRotate, 0, 0, 0, 0, 0, 1, 1);
        Assert.Equal(270f, Z(lockRotate.m_Triggers[0]));
        Assert.False(Scene.IsOpen(lockRotate));
        // A third tap brings wheel 1 to 3, and both wheels match.
        Turn(lockRotate, 1);
        Assert.True(Scene.IsOpen(lockRotate));
    }

    [Fact]
    public void LockRotate2_HitsOnlyOpaquePixelsAndOpensOnTheKey()
    {
        // One wheel with three positions of 120 degrees: one tap shows 240, and two taps reach key
        // 2.
        LockRotate2 lockRotate = Scene.Inactive<LockRotate2>(1);
        lockRotate.m_MaxKey = 3;
        lockRotate.m_Key = new[] { 2 };
        Scene.Activate(lockRotate);
        // With alphaHitTestMinimumThreshold at 0.1, only pixels with alpha of at least 0.1 take
        // hits.
        Assert.Equal(0.1f, lockRotate.m_Triggers[0].alphaHitTestMinimumThreshold);
        Turn(lockRotate, 0);
        Assert.Equal(240f, Z(lockRotate.m_Triggers[0]));
        Assert.False(Scene.IsOpen(lockRotate));
        Turn(lockRotate, 0);
        Assert.True(Scene.IsOpen(lockRotate));
    }

    [Fact]
    public void LockRotateUnlock_SetsIslockWhileTheWheelsShowTheKey()
    {
        // Two wheels of two positions, 180 degrees a step, with key 1, 0.
        LockRotateUnlock lockRotate = Scene.Inactive<LockRotateUnlock>(2);
        lockRotate.m_MaxKey = 2;
        lockRotate.m_Key = new[] { 1, 0 };
        Scene.Activate(lockRotate);
        // Wheels at 1, 0 match the key and islock is true. Turning wheel 1 to 1 makes it false,
        // and turning it back to 0 makes it true again.
        Turn(lockRotate, 0);
        Assert.True(lockRotate.islock);
        Assert.Equal(180f, Z(lockRotate.m_Triggers[0]));
        Turn(lockRotate, 1);
        Assert.False(lockRotate.islock);
        Turn(lockRotate, 1);
        Assert.True(lockRotate.islock);
        // A match here neither opens the lock nor stops wheel 0 taking taps.
        Assert.False(Scene.IsOpen(lockRotate));
        Assert.True(lockRotate.m_Triggers[0].raycastTarget);
    }

    [Fact]
    public void LockRotateClock_TurnsDialAndHandAndOpensOnTheKey()
    {
        // One dial of twelve steps of 30 degrees, with a hand that turns along with it.
        LockRotateClock clock = Scene.Inactive<LockRotateClock>(1);
        clock.m_SonTrans = new[] { Rect("hand") };
        clock.m_MaxKey = 12;
        clock.m_Key = new[] { 2 };
        Scene.Activate(clock);
        // One tap puts dial and hand at 330, one step back. The second tap reaches key 2, opens
        // the lock, and leaves the hand at 300.
        Turn(clock, 0);
        Assert.Equal(330f, Z(clock.m_Triggers[0]));
        Assert.Equal(330f, Z(clock.m_SonTrans[0]));
        Assert.False(Scene.IsOpen(clock));
        Turn(clock, 0);
        Assert.True(Scene.IsOpen(clock));
        Assert.Equal(300f, Z(clock.m_SonTrans[0]));
    }

    [Fact]
    public void LockRotateManswers_ShowsTheAnswerOfEachKeyPair()
    {
        // Two wheels of four steps. m_Key holds three pairs, (1, 0), (2, 1) and (0, 3), and
        // answers 0 and 1 start shown.
        LockRotateManswers lockRotate = Scene.Inactive<LockRotateManswers>(2);
        lockRotate.m_SonTrans = new[] { Rect("hand0"), Rect("hand1") };
        lockRotate.m_MaxKey = 4;
        lockRotate.m_Key = new[] { 1, 0, 2, 1, 0, 3 };
        lockRotate.active = Enumerable.Range(0, 5).Select(i => Scene.Make("answer" + i, null, i < 2)).ToArray();
        Scene.Activate(lockRotate);
        int[] Shown() => Enumerable.Range(0, 5).Where(i => lockRotate.active[i].activeSelf).ToArray();
        // Wheels at 1, 0 match the first pair, so only answer 2 shows; the two answers shown at
        // start are hidden.
        Turn(lockRotate, 0);
        Assert.Equal(new[] { 2 }, Shown());
        // One more tap on wheel 0 and one on wheel 1 give 2, 1, the second pair, which shows
        // answer 3. Wheel 1's hand sits one 90-degree step back, at 270.
        Turn(lockRotate, 0, 1);
        Assert.Equal(new[] { 3 }, Shown());
        Assert.Equal(270f, Z(lockRotate.m_SonTrans[1]));
        // Two more taps on each wheel give 4 % 4 = 0 and 3, the third pair, which shows answer 4;
        // matching a pair does not open this lock here.
        Turn(lockRotate, 0, 0, 1, 1);
        Assert.Equal(new[] { 4 }, Shown());
        Assert.False(Scene.IsOpen(lockRotate));
    }

    [Fact]
    public void LockRotateHexagon_TurnsTheSelectedRingOfDotsAndOpensOnTheKey()
    {
        // Five triggers over eight dots, in three overlapping rings of six dots: 0 to 5, 1 to 6
        // and 2 to 7.
        LockRotateHexagon hexagon = Scene.Inactive<LockRotateHexagon>(5);
        Sprite off = new Sprite(), on = new Sprite();
        hexagon.dot = Enumerable.Range(0, 8).Select(i => Img("dot" + i)).ToArray();
        hexagon.hexagon = Enumerable.Range(0, 3).Select(i => Img("ring" + i)).ToArray();
        hexagon.dotSprite = new[] { off, on };
        hexagon.FirstKey = new[] { 1, 0, 0, 0, 0, 0, 0, 0 };
        hexagon.m_TrueKey = new[] { 0, 0, 0, 0, 0, 0, 0, 1 };
        hexagon.hexagonDot1 = new[] { 0, 1, 2, 3, 4, 5 };
        hexagon.hexagonDot2 = new[] { 1, 2, 3, 4, 5, 6 };
        hexagon.hexagonDot3 = new[] { 2, 3, 4, 5, 6, 7 };
        Scene.Activate(hexagon);
        // Activation lights the dots of FirstKey, here dot 0 alone.
        Assert.Same(on, hexagon.dot[0].sprite);
        // Tap 2 highlights ring 0 alone, and tap 1 moves the lit dot from 0 to 1, one place along
        // that ring's list.
        Scene.Tap(hexagon, 2, 1);
        Assert.Equal(new[] { 1f, 0f, 0f }, hexagon.hexagon.Select(ring => ring.color.a));
        Assert.Same(off, hexagon.dot[0].sprite);
        Assert.Same(on, hexagon.dot[1].sprite);
        // Taps 3 and 0 bring the light from dot 1 to dot 6. Only the ring over dots 1 to 6 holds
        // both, with dot 1 first and dot 6 last.
        Scene.Tap(hexagon, 3, 0);
        Assert.Same(on, hexagon.dot[6].sprite);
        // Tap 4 alone leaves the lock shut. Tap 1 then moves dot 6 to dot 7, which only the ring
        // over 2 to 7 holds, and dot 7 lit alone is m_TrueKey.
        Scene.Tap(hexagon, 4);
        Assert.False(Scene.IsOpen(hexagon));
        Scene.Tap(hexagon, 1);
        Assert.True(Scene.IsOpen(hexagon));
    }
}
