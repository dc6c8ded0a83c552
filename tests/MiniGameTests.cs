/*
 * Mini-games: the door's prop check, numbers to slots, the grid maze, button order and the laser grid.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : SceneTest
{
    /// <summary>
    /// Clicks only a target that is active in the hierarchy, and hands its first
    /// IPointerClickHandler fresh event data.
    /// </summary>
    static void Click(Component target)
    {
        if (target.gameObject.activeInHierarchy)
        {
            target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        }
    }

    /// <summary>
    /// Makes the named object under parent with the given component types, then adds T to it.
    /// </summary>
    static T Add<T>(string name, Transform parent, params System.Type[] types) where T : Component
    {
        return Scene.Make(name, parent, true, types).AddComponent<T>();
    }

    [Fact]
    public void L13101Door_FiresThisPropsClickOnlyForTheMatchingActiveProp()
    {
        L13101Door door = Scene.Inactive<L13101Door>();
        door.propsId = 7;
        string fired = "";
        // T marks onThisPorpsClick and O marks onOtherClick, in call order.
        door.onThisPorpsClick.AddListener(() => fired += "T");
        door.onOtherClick.AddListener(() => fired += "O");
        Scene.Activate(door);

        // Each Mediator.SetValue below changes the prop the door's clicks are judged against: 7,
        // then 3, then none, then 7 again.
        Mediator.SetValue("activeProps", new Props { id = 7 });
        // Without clickToTrigger, a pointer click fires nothing, while OnClick called directly
        // still fires.
        Click(door);
        Assert.Equal("", fired);
        door.OnClick();
        door.clickToTrigger = true;
        Click(door);
        Mediator.SetValue("activeProps", new Props { id = 3 });
        Click(door);
        Mediator.SetValue("activeProps", null);
        door.OnClick();
        Mediator.SetValue("activeProps", new Props { id = 7 });
        door.JustOtherClick();
        Click(door);
        door.OnClick();
        // Both T's come from prop 7 before JustOtherClick. No T follows JustOtherClick, even with
        // prop 7 active again.
        Assert.Equal("TTOOOO", fired);
    }

    [Fact]
    public void L14102_RightNumberFillsTheSlotAndAllSlotsComplete()
    {
        L14102Manager manager = Scene.Inactive<L14102Manager>();
        L14102Button[] buttons = new L14102Button[2];
        L14102Collider[] slots = new L14102Collider[2];
        for (int i = 0; i < 2; i++)
        {
            // Buttons numbered 1 and 2 and slots needing 1 and 2. A button's Outline shows while
            // it is selected, and each slot starts black.
            buttons[i] = Add<L14102Button>("button" + i, manager.transform, typeof(Image), typeof(Outline));
            buttons[i].number = i + 1;
            buttons[i].GetComponent<Outline>().enabled = false;
            slots[i] = Add<L14102Collider>("slot" + i, manager.transform, typeof(Image));
            slots[i].needNumber = i + 1;
            slots[i].GetComponent<Image>().color = Color.black;
            manager.colliderList.Add(slots[i]);
        }
        int completes = 0;
        manager.onComplete.AddListener(() => completes++);
        Scene.Activate(manager);
        Outline outline0 = buttons[0].GetComponent<Outline>(), outline1 = buttons[1].GetComponent<Outline>();

        // A click selects a button, a second click deselects it, and clicking another button moves
        // the selection.
        Click(buttons[0]);
        Assert.True(outline0.enabled);
        Click(buttons[0]);
        Assert.False(outline0.enabled);
        Click(buttons[0]);
        Click(buttons[1]);
        Assert.False(outline0.enabled);
        Assert.True(outline1.enabled);
        // A slot given the wrong number drops the selection and stays incomplete.
        Click(slots[0]);
        Assert.False(outline1.enabled);
        Assert.False(slots[0].complete);
        // The right number completes the slot: it turns white and the button hides, but onComplete
        // waits for both slots.
        Click(buttons[0]);
        Click(slots[0]);
        Assert.True(slots[0].complete);
        Assert.Equal(Color.white, slots[0].GetComponent<Image>().color);
        Assert.False(buttons[0].gameObject.activeSelf);
        Assert.Equal(0, completes);
        // The completed slot ignores this click and button 1 stays selected; slot 1 then takes it,
        // and onComplete fires once.
        Click(buttons[1]);
        Click(slots[0]);
        Assert.True(outline1.enabled);
        Click(slots[1]);
        Assert.Equal(1, completes);
    }

    [Fact]
    public void L14103_PlayerStepsToFreeNeighboursDodgingCubesToThePass()
    {
        L14103Manager manager = Scene.Inactive<L14103Manager>();
        Transform map = Scene.Make("map", manager.transform).transform;
        L14103Point[] points = new L14103Point[54];
        for (int i = 0; i < 54; i++)
        {
            points[i] = Add<L14103Point>("point" + i, map, typeof(Image));
            // Rows of 9: point i sits at (10 × (i % 9), −10 × (i / 9)), so 9 is just below 0 and
            // 47 is at (20, −50).
            points[i].transform.localPosition = new Vector3(i % 9 * 10, -(i / 9) * 10, 0);
        }
        GameObject gameover = Scene.Make("gameoverView", manager.transform, false);
        Image retry = Scene.Trigger(Scene.Make("bg", gameover.transform).transform, "retryButton");
        GameObject pass = Scene.Make("passView", manager.transform, false);
        Image ok = Scene.Trigger(Scene.Make("bg", pass.transform).transform, "okButton");
        L14103Player player = Add<L14103Player>("player", manager.transform);
        // The player and each cube are recorded on the point they occupy.
        points[0].cube = player;
        manager.player = player;
        manager.completePoint = points[2];
        // Cube 0 loops 18, 9. Cubes 1 and 2 go back and forth on 45, 46, 47 and 49, 48, 47, with
        // cube 2 starting mid-route on 48, so the two can meet on 47.
        int[][] routes = { new[] { 18, 9 }, new[] { 45, 46, 47 }, new[] { 49, 48, 47 } };
        int[] starts = { 18, 45, 48 };
        L14103Cube[] cubes = new L14103Cube[3];
        for (int c = 0; c < 3; c++)
        {
            cubes[c] = Add<L14103Cube>("cube" + c, manager.transform);
            foreach (int r in routes[c])
            {
                cubes[c].route.Add(points[r]);
            }
            cubes[c].routeType = c == 0 ? RouteType.Loop : RouteType.Yoyo;
            cubes[c].point = points[starts[c]];
            points[starts[c]].cube = cubes[c];
        }
        manager.cube1 = cubes[0];
        manager.cube2 = cubes[1];
        manager.cube3 = cubes[2];
        int completes = 0;
        manager.OnComplete.AddListener(() => completes++);
        Scene.Activate(manager);
        Scene.Frames(1);
        // Compares a piece's local position with point i's.
        void At(Component c, int i) => Assert.Equal(points[i].transform.localPosition, c.transform.localPosition);

        // Point 2 is two cells from the player, so this click does not move it.
        Click(points[2]);
        Assert.Equal(Vector3.zero, player.transform.localPosition);
        // Cube 1 arrives on point 9 in the same turn the player steps there.
        Click(points[9]);
        Assert.True(gameover.activeSelf);
        At(cubes[0], 9);
        At(cubes[1], 46);
        At(cubes[2], 47);
        // Retry moves the cubes once more: cube 2 meets cube 3 on 47, bounces back two; cube 3 is pushed back one, then takes its own step.
        Scene.Tap(retry);
        Assert.False(gameover.activeSelf);
        At(player, 0);
        At(cubes[0], 18);
        At(cubes[1], 45);
        At(cubes[2], 49);
        // Point 1 is next to 0, so the player steps there.
        Click(points[1]);
        At(player, 1);
        // The player's own cell takes no tap.
        Click(points[1]);
        Assert.False(gameover.activeSelf);
        // The pass view is still hidden, so ok does not complete.
        Scene.Tap(ok);
        Assert.Equal(0, completes);
        // Reaching completePoint shows the pass view, and ok then fires OnComplete once.
        Click(points[2]);
        Assert.True(pass.activeSelf);
        Scene.Tap(ok);
        Assert.Equal(1, completes);

        // Reset puts the player back on 0; neighbour 1 is clickable and point 2, two cells away,
        // is not.
        manager.Reset();
        At(player, 0);
        Assert.True(points[1].canClick);
        Assert.False(points[2].canClick);
    }

    [Fact]
    public void L15104Manager_CompletesOnTheOrderAndRestartsOnAWrongPress()
    {
        L15104Manager manager = Scene.Inactive<L15104Manager>();
        Image[] buttons = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // Three buttons that must be pressed in list order 0, 1, 2.
            buttons[i] = Scene.Trigger(manager.transform, "button" + i);
            manager.buttonList.Add(buttons[i].gameObject.AddComponent<L15104_Button>());
        }
        int completes = 0;
        manager.onComplete.AddListener(() => completes++);
        Scene.Activate(manager);

        // A wrong press turns all on again from the start; a pressed button is off, so the later 0 is ignored.
        foreach (int i in new[] { 0, 2, 1, 2 })
        {
            Scene.Tap(buttons[i]);
        }
        Assert.Equal(0, completes);
        // The taps 0, 1 and 2 in list order complete it once.
        Scene.Tap(buttons[0]);
        Scene.Tap(buttons[1]);
        Scene.Tap(buttons[0]);
        Scene.Tap(buttons[2]);
        Assert.Equal(1, completes);
    }

    [Fact]
    public void M8Game6_DropThatTurnsTheLaserOntoTheTargetOpensTheLock()
    {
        M8Game6 game = Scene.Inactive<M8Game6>(3);
        // A 4 × 4 grid of 10-unit cells; the beam starts at column 2 heading down and must reach
        // row 3.
        game.m_SizeX = 4;
        game.m_SizeY = 4;
        game.m_GridSize = 10;
        game.m_StartX = 2;
        game.m_StartDir = LaserType.Down;
        game.m_TargetY = 3;
        Game6Item[] items = new Game6Item[2];
        for (int i = 0; i < 2; i++)
        {
            items[i] = game.m_Triggers[i].gameObject.AddComponent<Game6Item>();
            items[i].rect = game.m_Triggers[i].rectTransform;
            // Pieces 0 and 1 sit on row 2 at columns 0 and 3, one cell each, at anchored (10x,
            // −10y): (0, −20) and (30, −20).
            items[i].m_PosX = i * 3;
            items[i].m_PosY = 2;
            items[i].m_SizeX = items[i].m_SizeY = 1;
            items[i].m_MoveType = 2;
            items[i].rect.anchoredPosition = new Vector2(i * 30, -20);
        }
        Game6Item mirror = items[0], turn = game.m_Triggers[2].gameObject.AddComponent<Game6Item>();
        mirror.m_Type = turn.m_Type = 1;
        turn.m_PosY = 1;
        Scene.Activate(game);

        // Piece 1 on (3, 2) stops the mirror on (2, 2), where the beam down column 2 turns left along row 2.
        // On (2, 1) it turns the beam left onto the mirror on (0, 1), which turns it down to (0, 3).
        Scene.Drag(mirror, Vector2.zero, new Vector2(20, 0), new Vector2(15, 3));
        Assert.Equal(new Vector2(20, -20), mirror.rect.anchoredPosition);
        Assert.Equal(2, mirror.m_PosX);
        Assert.False(Scene.IsOpen(game));
        // A drag of 12 units up moves the mirror one row, from 2 to 1, and y from −20 to −10; from
        // there the beam reaches row 3.
        Scene.Drag(mirror, Vector2.zero, new Vector2(1, 12));
        Assert.Equal(new Vector2(20, -10), mirror.rect.anchoredPosition);
        Assert.Equal(1, mirror.m_PosY);
        Assert.True(Scene.IsOpen(game));
        // Once open, piece 0 no longer takes raycasts.
        Assert.False(game.m_Triggers[0].raycastTarget);
    }
}
