/*
 * Stores one integer key; Light has an empty body.
 */
using UnityEngine;
using DG.Tweening;
public class LockLaserItem : MonoBehaviour
{
    public int m_ItemKey;


    public void Light()
    {

    }
}
