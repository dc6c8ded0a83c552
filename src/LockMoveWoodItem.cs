/*
 * Holds the integer LockMoveWood compares against m_Truekey for each piece.
 */
using UnityEngine;

public class LockMoveWoodItem : MonoBehaviour
{
    public int m_key;
}
