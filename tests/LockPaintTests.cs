/*
 * Paint locks: colours picked, mixed or lit by taps open the lock (or enable its parts).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LockPaintTests : SceneTest
{
    [Fact]
    public void LockClickColoring_PaintsRegionsWithThePencilAndOpensWhenAllAreRight()
    {
        // Ten triggers: 0 to 4 pick grey, red, blue, yellow and black, and 5 to 9 are the regions
        // to paint.
        LockClickColoring lockBase = Scene.Inactive<LockClickColoring>(10);
        Image[] t = lockBase.m_Triggers;
        (lockBase.ColorGrey, lockBase.ColorRed, lockBase.ColorBlue) = (t[0], t[1], t[2]);
        (lockBase.ColorYellow, lockBase.ColorBlack) = (t[3], t[4]);
        lockBase.Pencil = Scene.Make("pencil", null, true, typeof(Image)).GetComponent<Image>();
        Scene.Activate(lockBase);

        // Pick blue and paint 5; pick red and paint 5 again, then 7; grey and paint 6; yellow and
        // paint 8 and 9. The pencil shows the last pick, and a repainted region takes the newest
        // colour, so 5 ends red.
        Scene.Tap(lockBase, 2, 5, 1, 5, 7, 0, 6, 3, 8, 9);
        Assert.Equal(new Color(225f / 255f, 227f / 255f, 121f / 255f), lockBase.Pencil.color);
        Assert.Equal(Color.red, t[5].color);
        Assert.Equal(lockBase.Pencil.color, t[9].color);
        // Black on 9 leaves 5 still red, so the lock stays shut.
        Scene.Tap(lockBase, 4, 9);
        Assert.False(Scene.IsOpen(lockBase));
        // Blue on 5 completes the answer: 5 blue, 6 grey, 7 red, 8 yellow, 9 black.
        Scene.Tap(lockBase, 2, 5);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickLight_FlipsATriggerWithItsNeighboursAndOpensWhenAllAreLit()
    {
        // Nine triggers; replaceSprites[1] is the lit sprite that the checks look for.
        LockClickLight lockBase = Scene.Inactive<LockClickLight>(9);
        Sprite on = new Sprite();
        lockBase.replaceSprites = new[] { new Sprite(), on };
        // The door shows the lock's part and lights the starting pattern in one click.
        Scene.Part(lockBase.gameObject);
        OpenPart door = Scene.Many<OpenPart>(1)[0];
        door.OnOpened.AddListener(lockBase.OnOpen);
        door.OnPointerClick(null);
        Image[] t = lockBase.m_Triggers;

        // After the starting pattern and one tap on 4, exactly triggers 0 and 1 show the lit
        // sprite.
        Scene.Tap(lockBase, 4);
        Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 9).Where(i => t[i].sprite == on));
        // A tap on 5 alone is not enough; 6 after it opens the lock.
        Scene.Tap(lockBase, 5);
        Assert.False(Scene.IsOpen(lockBase));
        Scene.Tap(lockBase, 6);
        Assert.True(Scene.IsOpen(lockBase));
    }

    [Fact]
    public void LockClickInvitro_MixesPickedColoursToEnableTheirTriggersAndResetsOnARepeat()
    {
        // Four lock triggers, seven colour swatches and four ColorTrigger parts.
        LockClickInvitro lockBase = Scene.Inactive<LockClickInvitro>(4);
        Image[] swatches = lockBase.Color = Enumerable.Range(0, 7).Select(i => Scene.Trigger(null)).ToArray();
        Image[] parts = lockBase.ColorTrigger = Enumerable.Range(0, 4).Select(i => Scene.Trigger(null)).ToArray();
        // The parts start untappable, so raycastTarget later shows which parts a mix enabled.
        foreach (Image part in parts)
        {
            part.raycastTarget = false;
        }
        Scene.Activate(lockBase);
        Image[] t = lockBase.m_Triggers;

        // Here y 75 is the height all three colour buttons go back to when the mix starts over;
        // button 0 stands at 120 after it is tapped.
        Scene.Tap(lockBase, 1, 3, 0);
        Scene.Frames(3);
        Assert.Equal(new[] { 120f, 75f, 75f }, t.Take(3).Select(b => b.transform.localPosition.y));
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 7).Where(i => swatches[i].color.a == 1));
        // Tap 3 with button 0 raised moves the shown swatch from 1 to 4 and makes part 1 tappable.
        Scene.Tap(lockBase, 3);
        Scene.Frames(2);
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 7).Where(i => swatches[i].color.a == 1));
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 4).Where(i => parts[i].raycastTarget));
        // Button 0 is already in mix 5: the mix starts over.
        Scene.Tap(lockBase, 3);
        Scene.Frames(3);
        Assert.All(swatches, swatch => Assert.Equal(0f, swatch.color.a));
        Assert.All(t.Take(3), button => Assert.Equal(75f, button.transform.localPosition.y));
        // This run ends with swatch 6 shown and parts 1 and 3 tappable, so part 1 stays enabled
        // through the restart.
        Scene.Tap(lockBase, 3, 2, 3, 0, 3);
        Scene.Frames(2);
        Assert.Equal(1f, swatches[6].color.a);
        Assert.Equal(new[] { 1, 3 }, Enumerable.Range(0, 4).Where(i => parts[i].raycastTarget));
    }
}
