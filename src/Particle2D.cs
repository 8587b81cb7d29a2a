/*
 * The screen-space bleeding particles of the player's car; they play while enabled.
 */
using UnityEngine;

public class Particle2D : MonoBehaviour
{
}
