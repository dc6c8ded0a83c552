/*
 * Click locks: the key typed on the triggers opens them; a wrong key resets them.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class LockClickTests : SceneTest
{
    [Fact]
    public void LockClickBase_OpensOnTheKeyAndFlashesOnAWrongOne()
    {
        LockClickBase lockBase = Scene.Inactive<LockClickBase>(3);
        int results = 0;
        UnityEvent result = new UnityEvent();
        result.AddListener(() => results++);
        lockBase.useRsult = new[] { result };
        lockBase.m_Key = "201";
        Scene.Activate(lockBase);

        Scene.Tap(lockBase, 1, 1, 1);
        Assert.False(lockBase.m_Triggers[0].raycastTarget);
        Scene.Tap(lockBase, 2, 0, 1);
        Assert.False(Scene.IsOpen(lockBase));

        Scene.Frames(5);
        Assert.True(lockBase.m_Triggers[0].raycastTarget);
        Assert.Equal(Color.white, lockBase.m_Triggers[0].color);
        Scene.Tap(lockBase, 2, 0, 1);
        Assert.True(Scene.IsOpen(lockBase));
        Assert.Equal(1, results);
        Assert.All(lockBase.m_Triggers, trigger => Assert.False(trigger.raycastTarget));
    }
}
