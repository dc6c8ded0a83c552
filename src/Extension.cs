/*
 * Extension methods that fade the alpha of UI Image and Text to 1 or 0 with DOTween, or set it
 * instantly. Each one first calls DOComplete, so a fade still running from an earlier call jumps
 * to its end and cannot keep changing alpha afterwards. Overloads taking a bool also set
 * raycastTarget, and they do so at once, not when the fade ends. The returned Tweeners let callers
 * chain callbacks or wait for the fade.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class Extension
{

    /// <summary>
    /// 显示Image.
    /// <para>只改变Alpha,不改变RaycastTarget</para>
    /// </summary>
    public static Tweener Show(this Image Image)
    {
        Image.DOComplete();
        // The duration is one second whatever the starting alpha; an image already at 1 simply
        // holds for that second.
        return Image.DOFade(1.0f, 1.0f);
    }

    /// <summary>
    /// 隐藏Alpha,不改变RaycastTarget.
    /// </summary>
    /// <returns>The hide.</returns>
    /// <param name="Image">Image.</param>
    public static Tweener Hide(this Image Image)
    {
        Image.DOComplete();
        return Image.DOFade(0.0f, 1.0f);
    }

    /// <summary>
    /// 显示Image.
    /// </summary>
    public static Tweener Show(this Image Image, bool RaycastTarget)
    {
        Image.DOComplete();
        // Passing true makes the image clickable while it is still fading in.
        Image.raycastTarget = RaycastTarget;
        return Image.DOFade(1.0f, 1.0f);
    }

    /// <summary>
    /// 显示Image.
    /// <para>不进行渐变操作直接显示</para>
    /// <para>只改变Alpha,不改变RaycastTarget</para>
    /// </summary>
    public static Tweener ShowQuick(this Image Image)
    {
        Image.DOComplete();
        // The quick variants still tween, over 0.1 second, so alpha reaches its target a few
        // frames later rather than in the same frame.
        return Image.DOFade(1.0f, 0.1f);
    }

    /// <summary>
    /// 隐藏Image.
    /// </summary>
    public static Tweener Hide(this Image Image, bool RaycastTarget)
    {
        Image.DOComplete();
        Image.raycastTarget = RaycastTarget;
        // Passing false stops the image catching clicks at once, even though it stays visible
        // until the fade ends.
        return Image.DOFade(0.0f, 1.0f);
    }

    /// <summary>
    /// 隐藏Image.
    /// <para>不进行渐变操作直接隐藏</para>
    /// <para>只改变Alpha,不改变RaycastTarget</para>
    /// </summary>
    public static Tweener HideQuick(this Image Image)
    {
        Image.DOComplete();
        return Image.DOFade(0.0f, 0.1f);
    }

    /// <summary>
    /// 隐藏Image.
    /// <para>不进行渐变操作直接隐藏</para>
    /// </summary>
    public static Tweener HideQuick(this Image Image, bool RaycastTarget)
    {
        Image.DOComplete();
        Image.raycastTarget = RaycastTarget;
        return Image.DOFade(0.0f, 0.1f);
    }


    /// <summary>
    /// 设置Image隐藏，不改变RaycastTarget.
    /// </summary>
    public static void InVisiable(this Image Image)
    {
        Image.DOComplete();
        // Color is a struct, so alpha is changed on a copy and assigned back; writing
        // Image.color.a directly would not compile.
        Color Color = Image.color;
        Color.a = 0.0f;
        Image.color = Color;
    }

    /// <summary>
    /// 设置Image隐藏.
    /// </summary>
    public static void InVisiable(this Image Image, bool RaycastTarget)
    {
        // DOComplete snaps any running fade to its end first, so the alpha written afterwards is
        // the one that stays.
        Image.DOComplete();
        Color Color = Image.color;
        Color.a = 0.0f;
        Image.color = Color;
        Image.raycastTarget = RaycastTarget;
    }

    /// <summary>
    /// 显示 不改变RaycastTarget.
    /// </summary>
    public static void Visiable(this Image Image)
    {
        Image.DOComplete();
        Color Color = Image.color;
        Color.a = 1.0f;
        Image.color = Color;
    }

    /// <summary>
    /// 显示.
    /// </summary>
    public static void Visiable(this Image Image, bool RaycastTarget)
    {
        Image.DOComplete();
        Color Color = Image.color;
        Color.a = 1.0f;
        Image.color = Color;
        Image.raycastTarget = RaycastTarget;
    }

    /// <summary>
    /// 显示Text.
    /// </summary>
    public static Tweener Show(this Text Text)
    {
        Text.DOComplete();
        return Text.DOFade(1.0f, 1.0f);
    }

    /// <summary>
    /// 隐藏Text.
    /// </summary>
    public static Tweener Hide(this Text Text)
    {
        Text.DOComplete();
        return Text.DOFade(0.0f, 1.0f);
    }

    /// <summary>
    /// 显示Text.
    /// </summary>
    public static Tweener Show(this Text Text, bool RaycastTarget)
    {
        Text.DOComplete();
        Text.raycastTarget = RaycastTarget;
        return Text.DOFade(1.0f, 1.0f);
    }

    /// <summary>
    /// 隐藏Text.
    /// </summary>
    public static Tweener Hide(this Text Text, bool RaycastTarget)
    {
        Text.DOComplete();
        Text.raycastTarget = RaycastTarget;
        return Text.DOFade(0.0f, 1.0f);
    }

    /// <summary>
    /// 设置Text隐藏.
    /// </summary>
    public static void InVisiable(this Text Text)
    {
        Text.DOComplete();
        Color Color = Text.color;
        Color.a = 0.0f;
        Text.color = Color;
    }

    /// <summary>
    /// 设置Text显现.
    /// </summary>
    public static void Visiable(this Text Text)
    {
        Text.DOComplete();
        Color Color = Text.color;
        Color.a = 1.0f;
        Text.color = Color;
    }

    /// <summary>
    /// 祝贺你密码输入正确.
    /// </summary>
    public static Tweener PasswordRight(this Text Text)
    {
        Text.DOComplete();
        // Replaces the whole text with a tick over 0.5 second, with rich text enabled and
        // scrambled characters shown during the tween.
        return Text.DOText("✓", 0.5f, true, ScrambleMode.All);
    }
}
