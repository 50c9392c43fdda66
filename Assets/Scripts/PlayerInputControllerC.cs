/*
 * Holds unableToMove, which the tests expect set whenever the level controls are off.
 */
using UnityEngine;

public class PlayerInputControllerC : MonoBehaviour {

	public bool unableToMove;
}
