/*
 * Serialisable entry holding a prop id, an event, and delays around it.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

[Serializable]
public class UseList {

    public int propID;
    public float startDelayTime = 0;
    public UnityEvent useRsult;
    public float overDelayTime = 0;

}
