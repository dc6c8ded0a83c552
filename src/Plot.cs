/*
 * Serializable story entry grouping an ordered list of Dialogue lines under one id; the list
 * starts empty, not null.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
//剧情对象
public class Plot
{
    //剧情表id
    public int id;
    //对话中每句话的内容
    public List<Dialogue> dialogueList = new List<Dialogue>();
}
