/*
 * Occupant type with no behaviour; a point whose cube holds one ends the game when the player
 * steps there.
 */
using UnityEngine;

public class L14103Obstacle : L14103BaseCube {


}
