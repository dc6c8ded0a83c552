/*
 * Serializable level-table row: an id plus the names of its icon and prefab.
 */
using UnityEngine;
[System.Serializable]
//关卡表
public class Level
{
    public int id;
    public string icon;
    public string prefab;
}
