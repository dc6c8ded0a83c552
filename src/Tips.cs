/*
 * Serializable hint-table row tying a hint to a level and part, with its coin price and icon name.
 */
using UnityEngine;
[System.Serializable]
//提示表
public class Tips
{
    //id
    public int id;
    //关卡id
    public int levelId;
    //课程id
    public int partId;
    //金币价格
    public int price;
    //对应的金币图标
    public string sprite;
}
