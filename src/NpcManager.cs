/*
 * Keeps one lazily created shared instance holding the character list, which Init loads from the
 * npcInfo JSON file under Text/.
 */
using System.Collections.Generic;
using System.Linq;
using Tools.Json;
using UnityEngine;
using DG.Tweening;

public class NpcManager
{
    private static NpcManager instance;
    private List<Npc> allNpc = new List<Npc>();

    public static NpcManager GetInstance()
    {
        if (instance == null)
        {
            instance = new NpcManager();
        }
        return instance;
    }

    public void Init()
    {
        // Each call replaces the whole list.
        allNpc = JsonFile.ReadFromFile<JsonList<Npc>>("Text/", "npcInfo").ToList();
    }

    /// <summary>
    /// Null when no character has that id.
    /// </summary>
    public Npc GetNpc(int id)
    {
        return allNpc.Find((obj) => { return obj.id == id; });
    }
}
