/*
 * View with no behaviour of its own beyond BaseView.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class MMask : BaseView
{
}
