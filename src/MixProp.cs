/*
 * Serialisable inspector entry pairing a prop id with two events.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

[Serializable]
public class MixProp
{
    public int propId;
    public UnityEvent onActive;
    public UnityEvent onDefault;
}
