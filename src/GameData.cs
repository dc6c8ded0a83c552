/*
 * Serializable record holding a coin count, two flags, a time string and a reward count.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    public int coin;
    public bool reviewed;
    public string time;
    public int rewardNumber;
    public bool islike;
}
