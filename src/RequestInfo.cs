/*
 * Serializable record with a showInters flag and a moregame string.
 */
using UnityEngine;
using System;
[System.Serializable]
public class RequestInfo
{
    public bool showInters;
    public string moregame;
}
