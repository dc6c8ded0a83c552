/*
 * Empty common base so a grid point can hold the player, an obstacle or a moving cube in one
 * field.
 */
using UnityEngine;

public class L14103BaseCube : MonoBehaviour {

   
}
