/*
 * Serializable dialogue-table row: one line of text, tied to a speaker by npcId.
 */
using UnityEngine;
[System.Serializable]
//对话表
public class Dialogue
{
    //NPCID
    public int npcId;
    //ID
    public int id;
    //内容
    public string str;
    //下一句
    public int next;
}
