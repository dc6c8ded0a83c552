/*
 * Builds objects as a loaded scene holds them (created inactive, components added, inspector
 * fields set, then activated) and plays them as a player would: taps, drags and frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Scene.Clear();
    }
}

public static class Scene
{
    public static void Clear()
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            UnityEngine.Object.Destroy(root);
        }
    }

    public static GameObject Make(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        return FirstScene.Make(name, parent, active, components);
    }

    public static GameObject[] Objects(int count, bool active = true)
    {
        return Enumerable.Range(0, count).Select(i => Make("object" + i, null, active)).ToArray();
    }

    /// <summary>
    /// count new active objects, each holding a T.
    /// </summary>
    public static T[] Many<T>(int count) where T : Component
    {
        return Objects(count).Select(obj => obj.AddComponent<T>()).ToArray();
    }

    /// <summary>
    /// An image with a button, under parent.
    /// </summary>
    public static Image Trigger(Transform parent, string name = "trigger")
    {
        return Make(name, parent, true, typeof(Image), typeof(Button)).GetComponent<Image>();
    }

    /// <summary>
    /// T on an inactive object, to be activated once its fields are set. A lock gets count
    /// triggers as its m_Triggers, an inactive object to show and an active one to hide.
    /// </summary>
    public static T Inactive<T>(int count = 0) where T : Component
    {
        GameObject root = Make(typeof(T).Name, null, false);
        Image[] triggers = new Image[count];
        for (int i = 0; i < count; i++)
        {
            triggers[i] = Trigger(root.transform, "trigger" + i);
        }
        T component = root.AddComponent<T>();
        if (component is LockBase lockBase)
        {
            lockBase.m_Triggers = triggers;
            lockBase.m_ObjectAppear = new[] { Make("appear", null, false) };
            lockBase.m_ObjectDisappear = new[] { Make("disappear") };
        }
        return component;
    }

    /// <summary>
    /// A level's PartManager whose one part is content, with a part view.
    /// </summary>
    public static PartManager Part(GameObject content)
    {
        PartManager part = Many<PartManager>(1)[0];
        part.m_Parts = new[] { content };
        part.m_PartView = Many<BaseView>(1)[0];
        return part;
    }

    public static T Activate<T>(T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// LockOpen's effect on the objects that Inactive gave the lock.
    /// </summary>
    public static bool IsOpen(LockBase lockBase)
    {
        return lockBase.m_ObjectAppear[0].activeSelf && !lockBase.m_ObjectDisappear[0].activeSelf;
    }

    /// <summary>
    /// Taps a trigger's button; as on a screen, an image that takes no raycasts lets the tap through.
    /// </summary>
    public static void Tap(Image trigger)
    {
        if (trigger.raycastTarget && trigger.gameObject.activeInHierarchy)
        {
            trigger.GetComponent<Button>().onClick.Invoke();
        }
    }

    public static void Tap(LockBase lockBase, params int[] indices)
    {
        foreach (int index in indices)
        {
            Tap(lockBase.m_Triggers[index]);
        }
    }

    public static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Time.Frame(seconds);
        }
    }

    /// <summary>
    /// Begins a drag at start, moves the pointer by each delta in turn, and drops it.
    /// </summary>
    public static void Drag(Component target, Vector2 start, params Vector2[] deltas)
    {
        PointerEventData data = new PointerEventData { position = start };
        target.GetComponent<IBeginDragHandler>().OnBeginDrag(data);
        foreach (Vector2 delta in deltas)
        {
            data.position += delta;
            data.delta = delta;
            target.GetComponent<IDragHandler>().OnDrag(data);
        }
        target.GetComponent<IEndDragHandler>().OnEndDrag(data);
    }
}
