/*
 * Inspector data holder for a point: an array of next indices, with no behaviour.
 */
using UnityEngine;
using TMPro;
using Ease;
public class LockClickPoint :MonoBehaviour
{
    public int[] NextIndex;
        
}
