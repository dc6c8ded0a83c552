/*
 * Occupant type marking the player; the manager finds the start point by looking for it.
 */
using UnityEngine;

public class L14103Player : L14103BaseCube {


}
