/*
 * Holds the text one keypad button adds, which LockClickInputMany reads.
 */
using UnityEngine;

public class LockClickInputManyItem : MonoBehaviour
{
    public string str;
}
