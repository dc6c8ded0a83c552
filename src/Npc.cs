/*
 * Serializable NPC table row with an id, display name and prefab name.
 */
using UnityEngine;
[System.Serializable]
//npc表
public class Npc
{
    //id
    public int id;
    //npc名称
    public string name;
    //npc预制体对应的名称
    public string prefab;
}
